internal unsafe partial class Module1
{
	internal static unsafe void* ResetP0Handle(P0Handle* handle, uint flags)
	{
		ResetP0Slot(handle);
		if ((flags & 1u) != 0u)
		{
			g((void*)handle);
		}
		return handle;
	}

	internal static unsafe void* ResetP0Handle(TeHandle* handle, uint flags)
	{
		ResetTeSlot(handle);
		if ((flags & 1u) != 0u)
		{
			g((void*)handle);
		}
		return handle;
	}

	internal static unsafe void* ResetP0Handle(SyHandle* handle, uint flags)
	{
		ResetSySlot(handle);
		if ((flags & 1u) != 0u)
		{
			g((void*)handle);
		}
		return handle;
	}

	internal static unsafe void ResetP0Slot(P0Handle* handle)
	{
		a((P0Slot*)((nint)handle + 12));
	}

	internal static unsafe void ResetTeSlot(TeHandle* handle)
	{
		a((TeSlot*)((nint)handle + 12));
	}

	internal static unsafe void ResetSySlot(SyHandle* handle)
	{
		a((SySlot*)((nint)handle + 12));
	}

	internal static unsafe char* GetStringFromSource(StringSource* source)
	{
		return GetStringWithDefault(source, default(StringDefault));
	}

	internal static unsafe FloatPointer* PassThroughFloatPointer(FloatPointer* pointer, StringSource* first, StringSource* last)
	{
		return pointer;
	}

	internal static unsafe FloatPair SelectFloatPair(float** first, float** last)
	{
		return default(FloatPair);
	}

	internal static unsafe void ApplyFloatTransform(float* first, float* last, FloatTransform* transform, FloatPair pair)
	{
	}

	internal static unsafe void ApplyFloatBlock(float* destination, uint count, float* source, FloatTransform* transform, FloatPair pair, FloatBlockOptions options)
	{
		a(destination, count, source);
	}

	internal static unsafe void* ReleaseRecordHandle(RecordHandle* handle, uint flags)
	{
		a(handle);
		if ((flags & 1u) != 0u)
		{
			g((void*)handle);
		}
		return handle;
	}

	internal static unsafe void ReleaseAbtRecord(AbtRecord* record)
	{
		RecordHandle* handle = (RecordHandle*)aoe((AcwRecord*)record);
		if (handle != null)
		{
			ReleaseRecordHandle(handle, 1u);
		}
	}

	internal static unsafe void DisposeAbtRecord(AbtRecord* record)
	{
		d((AcwRecord*)record);
	}

	internal static unsafe StringSource* AdvanceStringSource(StringSource* source, int offset)
	{
		a((CursorState*)source, offset);
		return source;
	}

	internal static unsafe char* GetStringWithDefault(StringSource* source, StringDefault defaultValue)
	{
		return ReadStringPointer(source);
	}

	internal static unsafe void DisposeChannelSet(ChannelSet* channelSet, RecordHandle* handle, AcwRecord* record)
	{
		a((ChannelBase*)channelSet, handle, record);
		a((void*)handle, (void*)record);
	}

	internal static unsafe char* ReadStringPointer(StringSource* source)
	{
		return (char*)*(int*)((nint)source + 4);
	}

	internal static unsafe FloatPointer* PassThroughFloatPointers(FloatPointer* pointer, float** values)
	{
		return pointer;
	}

	internal static unsafe float* GetFloatPointer(float** values)
	{
		return ReadFloatPointer(values, default(FloatDefault));
	}

	internal static unsafe void CopyFloats(float* destination, uint count, float* value, FloatBlockOptions options)
	{
		while (0u < count)
		{
			*destination = *value;
			count--;
			destination++;
		}
	}

	internal static unsafe float* ReadFloatPointer(float** values, FloatDefault defaultValue)
	{
		return (float*)*(int*)values;
	}

	internal static unsafe Vector3* PassThroughVector3(Vector3* vector)
	{
		return vector;
	}

	internal static unsafe Vector3* SetVector3(Vector3* vector, float x, float y, float z)
	{
		*(float*)vector = x;
		*(float*)((nint)vector + 4) = y;
		*(float*)((nint)vector + 8) = z;
		return vector;
	}

	internal static unsafe Vector2* PassThroughVector2(Vector2* vector)
	{
		return vector;
	}

	internal static unsafe VectorPoint* InitVectorPoint(VectorPoint* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorNormal* InitVectorNormal(VectorNormal* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorTangent* InitVectorTangent(VectorTangent* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorScale* InitVectorScale(VectorScale* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorOffset* InitVectorOffset(VectorOffset* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorBounds* InitVectorBounds(VectorBounds* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorDirection* InitVectorDirection(VectorDirection* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorVelocity* InitVectorVelocity(VectorVelocity* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe VectorRotation* InitVectorRotation(VectorRotation* value)
	{
		PassThroughVector3((Vector3*)value);
		return value;
	}

	internal static unsafe ColoredPoint* InitColoredPoint(ColoredPoint* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredNormal* InitColoredNormal(ColoredNormal* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredTangent* InitColoredTangent(ColoredTangent* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredScale* InitColoredScale(ColoredScale* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredOffset* InitColoredOffset(ColoredOffset* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredBounds* InitColoredBounds(ColoredBounds* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredDirection* InitColoredDirection(ColoredDirection* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredVelocity* InitColoredVelocity(ColoredVelocity* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe ColoredRotation* InitColoredRotation(ColoredRotation* value)
	{
		PassThroughVector3((Vector3*)value);
		PassThroughVector2((Vector2*)((nint)value + 12));
		return value;
	}

	internal static unsafe void ResetAudioDequeCounters(AudioDeque* deque)
	{
		*(int*)((nint)deque + 16) = 0;
		*(int*)((nint)deque + 20) = 0;
		*(int*)((nint)deque + 24) = 0;
		*(int*)((nint)deque + 28) = 0;
	}

	internal static unsafe void PushBackData(AudioDeque* deque, int sampleCount, long time)
	{
		int free = f(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = f(deque);
			if (count > free)
			{
				DebugLog.WriteLine("couldnot push back data. AudioDeque overflow!");
				count = free;
			}
		}
		int secondPart;
		int firstPart;
		int spaceToEnd = *(int*)((nint)deque + 12) - *(int*)((nint)deque + 20);
		if (spaceToEnd >= count)
		{
			firstPart = count;
			secondPart = 0;
		}
		else
		{
			firstPart = spaceToEnd;
			secondPart = count - spaceToEnd;
		}
		if (firstPart > 0)
		{
			a((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), 0, (uint)(firstPart * 4));
		}
		if (secondPart > 0)
		{
			a((int*)*(int*)((nint)deque + 8), 0, (uint)(secondPart * 4));
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * 10000000L / *(long*)((nint)deque + 32);
	}

	internal static unsafe void ReadAndAdvance(AudioDeque* deque, int* buffer, int requested)
	{
		int count = requested;
		if (count > *(int*)((nint)deque + 24))
		{
			count = *(int*)((nint)deque + 24);
		}
		if (buffer != null)
		{
			PopFrontData(deque, buffer, count);
		}
		*(int*)((nint)deque + 16) = (*(int*)((nint)deque + 16) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) - count;
	}

	internal static unsafe void PopFrontData(AudioDeque* deque, int* buffer, int count)
	{
		if (count > *(int*)((nint)deque + 24))
		{
			DebugLog.WriteLine("couldnot pop front data.");
			DebugLog.Assert(false);
		}
		else
		{
			int firstPart;
			int secondPart;
			int spaceToEnd = *(int*)((nint)deque + 12) - *(int*)((nint)deque + 16);
			if (spaceToEnd >= count)
			{
				firstPart = count;
				secondPart = 0;
			}
			else
			{
				firstPart = spaceToEnd;
				secondPart = count - spaceToEnd;
			}
			if (firstPart > 0)
			{
				a((void*)buffer, (uint)(firstPart * 4), (void*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 16) * 4), (uint)(firstPart * 4));
			}
			if (secondPart > 0)
			{
				a((void*)(buffer + firstPart), (uint)(secondPart * 4), (void*)*(int*)((nint)deque + 8), (uint)(secondPart * 4));
			}
		}
	}

	internal static unsafe long GetPlayedTime(AudioDeque* deque)
	{
		long time = *(long*)((nint)deque + 40) - *(int*)((nint)deque + 24) * 10000000L / *(long*)((nint)deque + 32);
		return time;
	}

	internal static unsafe long GetDequeTime(AudioDeque* deque)
	{
		long time = *(long*)((nint)deque + 40);
		return time;
	}

	internal static unsafe void PushBackShorts(AudioDeque* deque, short* samples, int sampleCount, int bytesPerSample, long time)
	{
		DebugLog.Assert(true);
		int free = f(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = f(deque);
			if (count > free)
			{
				DebugLog.Emit("couldnot push back data. AudioDeque overflow!");
				count = free;
			}
		}
		int secondPart;
		int firstPart;
		int spaceToEnd = *(int*)((nint)deque + 12) - *(int*)((nint)deque + 20);
		if (spaceToEnd >= count)
		{
			firstPart = count;
			secondPart = 0;
		}
		else
		{
			firstPart = spaceToEnd;
			secondPart = count - spaceToEnd;
		}
		if (firstPart > 0)
		{
			if (bytesPerSample == 3)
			{
				a((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (byte*)samples, firstPart);
			}
			else
			{
				c((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (void*)samples, firstPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		if (secondPart > 0)
		{
			if (bytesPerSample == 3)
			{
				a((int*)*(int*)((nint)deque + 8), (byte*)((nint)samples + firstPart * bytesPerSample), secondPart);
			}
			else
			{
				c((int*)*(int*)((nint)deque + 8), (void*)((nint)samples + firstPart * 2), secondPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * 10000000L / *(long*)((nint)deque + 32);
	}

	internal static unsafe void PushBackBytes(AudioDeque* deque, byte* samples, int sampleCount, int bytesPerSample, long time)
	{
		DebugLog.Assert(true);
		int free = f(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = f(deque);
			if (count > free)
			{
				DebugLog.Emit("couldnot push back data. AudioDeque overflow!");
				count = free;
			}
		}
		int secondPart;
		int firstPart;
		int spaceToEnd = *(int*)((nint)deque + 12) - *(int*)((nint)deque + 20);
		if (spaceToEnd >= count)
		{
			firstPart = count;
			secondPart = 0;
		}
		else
		{
			firstPart = spaceToEnd;
			secondPart = count - spaceToEnd;
		}
		if (firstPart > 0)
		{
			if (bytesPerSample == 3)
			{
				a((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), samples, firstPart);
			}
			else
			{
				b((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (void*)samples, firstPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		if (secondPart > 0)
		{
			if (bytesPerSample == 3)
			{
				a((int*)*(int*)((nint)deque + 8), (byte*)((nint)samples + firstPart * bytesPerSample), secondPart);
			}
			else
			{
				b((int*)*(int*)((nint)deque + 8), (void*)((nint)samples + firstPart), secondPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * 10000000L / *(long*)((nint)deque + 32);
	}

	internal static unsafe void PushBackInts(AudioDeque* deque, int* samples, int sampleCount, int bytesPerSample, long time)
	{
		DebugLog.Assert(true);
		int free = f(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = f(deque);
			if (count > free)
			{
				DebugLog.Emit("couldnot push back data. AudioDeque overflow!");
				count = free;
			}
		}
		int secondPart;
		int firstPart;
		int spaceToEnd = *(int*)((nint)deque + 12) - *(int*)((nint)deque + 20);
		if (spaceToEnd >= count)
		{
			firstPart = count;
			secondPart = 0;
		}
		else
		{
			firstPart = spaceToEnd;
			secondPart = count - spaceToEnd;
		}
		if (firstPart > 0)
		{
			if (bytesPerSample == 3)
			{
				a((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (byte*)samples, firstPart);
			}
			else
			{
				a((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (void*)samples, firstPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		if (secondPart > 0)
		{
			if (bytesPerSample == 3)
			{
				a((int*)*(int*)((nint)deque + 8), (byte*)((nint)samples + firstPart * bytesPerSample), secondPart);
			}
			else
			{
				a((int*)*(int*)((nint)deque + 8), (void*)((nint)samples + firstPart * 4), secondPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * 10000000L / *(long*)((nint)deque + 32);
	}

	internal static string GetDictionaryFileName(WifiCam.Language language)
	{
		return (language) switch
		{
			WifiCam.Language.English => "MessageDictionaryEN.xaml", 
			WifiCam.Language.Japanese => "MessageDictionaryJP.xaml", 
			WifiCam.Language.SimplifiedChinese => "MessageDictionaryCN.xaml", 
			WifiCam.Language.TraditionalChinese => "MessageDictionaryTW.xaml", 
			WifiCam.Language.Spanish => "MessageDictionaryES.xaml", 
			WifiCam.Language.French => "MessageDictionaryFR.xaml", 
			WifiCam.Language.German => "MessageDictionaryDE.xaml", 
			WifiCam.Language.Korean => "MessageDictionaryKR.xaml", 
			WifiCam.Language.Italian => "MessageDictionaryIT.xaml", 
			WifiCam.Language.Dutch => "MessageDictionaryNL.xaml", 
			WifiCam.Language.Swedish => "MessageDictionarySV.xaml", 
			WifiCam.Language.Finnish => "MessageDictionaryFI.xaml", 
			WifiCam.Language.Russian => "MessageDictionaryRU.xaml", 
			WifiCam.Language.Polish => "MessageDictionaryPL.xaml", 
			WifiCam.Language.Portuguese => "MessageDictionaryPT.xaml", 
			_ => "MessageDictionaryEN.xaml", 
		};
	}
}
