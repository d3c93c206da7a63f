/*
 * Low-level helpers over raw native memory: a ring buffer of 32-bit audio samples reached through
 * fixed byte offsets, converters that widen samples of each width, float vector and 4×4 matrix
 * math, and pointer accessors and destroy-then-free routines for native records. The push methods
 * make room by dropping the oldest samples through ReadAndAdvance. They then fill or widen the new
 * samples into the buffer in up to two pieces around its end, move the write index and stamp the
 * end time. Native layouts are read by adding byte offsets to pointers and treating 32-bit fields
 * as addresses, so every caller must pass memory laid out to match.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Runs the slot destructor on the member at byte offset 12, then frees the handle's own memory
	/// only when bit 0 of flags is set. The same address comes back either way, and after a free it
	/// must not be read.
	/// </summary>
	internal static unsafe void* ResetHandle(P0Handle* handle, uint flags)
	{
		ResetP0Slot(handle);
		if ((flags & 1u) != 0u)
		{
			OperatorDelete(handle);
		}
		return handle;
	}

	/// <summary>
	/// Same destroy-then-optionally-free order as the P0Handle overload, for TeHandle.
	/// </summary>
	internal static unsafe void* ResetHandle(TeHandle* handle, uint flags)
	{
		ResetTeSlot(handle);
		if ((flags & 1u) != 0u)
		{
			OperatorDelete(handle);
		}
		return handle;
	}

	/// <summary>
	/// Same order again, for SyHandle.
	/// </summary>
	internal static unsafe void* ResetHandle(SyHandle* handle, uint flags)
	{
		ResetSySlot(handle);
		if ((flags & 1u) != 0u)
		{
			OperatorDelete(handle);
		}
		return handle;
	}

	/// <summary>
	/// The slot lives 12 bytes into the handle, so the pointer is shifted by 12 before the
	/// destructor runs.
	/// </summary>
	internal static unsafe void ResetP0Slot(P0Handle* handle)
	{
		DestroySlot((P0Slot*)((nint)handle + 12));
	}

	internal static unsafe void ResetTeSlot(TeHandle* handle)
	{
		DestroySlot((TeSlot*)((nint)handle + 12));
	}

	internal static unsafe void ResetSySlot(SyHandle* handle)
	{
		DestroySlot((SySlot*)((nint)handle + 12));
	}

	/// <summary>
	/// Returns the 32-bit character address stored at offset 4 of the source, by way of
	/// GetStringWithDefault.
	/// </summary>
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

	/// <summary>
	/// Delegates to CopyFloats, which writes the float at source into each of count slots at
	/// destination.
	/// </summary>
	internal static unsafe void ApplyFloatBlock(float* destination, uint count, float* source, FloatTransform* transform, FloatPair pair, FloatBlockOptions options)
	{
		CopyFloats(destination, count, source);
	}

	/// <summary>
	/// Destroys the record handle, then frees it when bit 0 of flags is set. ReleaseAbtRecord
	/// always passes 1, so its handle is freed.
	/// </summary>
	internal static unsafe void* ReleaseRecordHandle(RecordHandle* handle, uint flags)
	{
		DestroyRecordHandle(handle);
		if ((flags & 1u) != 0u)
		{
			OperatorDelete(handle);
		}
		return handle;
	}

	/// <summary>
	/// Treats the record as an AcwRecord, whose first 32-bit field holds the handle address. A null
	/// handle is skipped; otherwise the handle is destroyed and freed.
	/// </summary>
	internal static unsafe void ReleaseAbtRecord(AbtRecord* record)
	{
		RecordHandle* handle = GetRecordHandle((AcwRecord*)record);
		if (handle != null)
		{
			ReleaseRecordHandle(handle, 1u);
		}
	}

	internal static unsafe void DisposeAbtRecord(AbtRecord* record)
	{
		DestroyAcwRecord((AcwRecord*)record);
	}

	/// <summary>
	/// Returns the same source after moving its string pointer, so calls can be chained. An offset
	/// of 3 moves the pointer 6 bytes, because each char is 2 bytes.
	/// </summary>
	internal static unsafe StringSource* AdvanceStringSource(StringSource* source, int offset)
	{
		AdvanceCursor((CursorState*)source, offset);
		return source;
	}

	internal static unsafe char* GetStringWithDefault(StringSource* source, StringDefault defaultValue)
	{
		return ReadStringPointer(source);
	}

	/// <summary>
	/// Tears down the base part before the members, passing the same handle and record to both.
	/// </summary>
	internal static unsafe void DisposeChannelSet(ChannelSet* channelSet, RecordHandle* handle, AcwRecord* record)
	{
		DestroyChannelBase((ChannelBase*)channelSet, handle, record);
		DestroyChannelMembers(handle, record);
	}

	/// <summary>
	/// Reads the 32-bit value at byte offset 4 and uses it as the string address.
	/// </summary>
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

	/// <summary>
	/// Fills count floats at destination with the float at value, so count 3 and *value 1.5 give
	/// three 1.5s. A count of 0 writes nothing.
	/// </summary>
	internal static unsafe void CopyFloats(float* destination, uint count, float* value, FloatBlockOptions options)
	{
		while (0u < count)
		{
			*destination = *value;
			count--;
			destination++;
		}
	}

	/// <summary>
	/// Reads the first 32-bit value at values and uses it as a float address.
	/// </summary>
	internal static unsafe float* ReadFloatPointer(float** values, FloatDefault defaultValue)
	{
		return (float*)*(int*)values;
	}

	internal static unsafe Vector3* PassThroughVector3(Vector3* vector)
	{
		return vector;
	}

	/// <summary>
	/// Writes x, y and z as consecutive floats at byte offsets 0, 4 and 8, and returns the same
	/// pointer for chaining.
	/// </summary>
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

	/// <summary>
	/// Each VectorXxx init routine views its value as a Vector3 at offset 0 and returns it
	/// unchanged, without writing memory.
	/// </summary>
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

	/// <summary>
	/// The Colored types put a Vector3 at offset 0 and a Vector2 at offset 12, just past three
	/// 4-byte floats. These init routines also return the pointer without writing.
	/// </summary>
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

	/// <summary>
	/// Zeroes the four counters at offsets 16 to 28: read index, write index, stored count and
	/// running total. The buffer address, capacity, rate and end time are left as they are.
	/// </summary>
	internal static unsafe void ResetAudioDequeCounters(AudioDeque* deque)
	{
		*(int*)((nint)deque + 16) = 0;
		*(int*)((nint)deque + 20) = 0;
		*(int*)((nint)deque + 24) = 0;
		*(int*)((nint)deque + 28) = 0;
	}

	/// <summary>
	/// Appends sampleCount zero samples and records the time at the buffer's end. The layout used
	/// is: int buffer address at 8, capacity at 12, read index at 16, write index at 20, stored
	/// count at 24, running total at 28, a long rate at 32 and a long end time in ticks at 40. The
	/// end time becomes time plus count in ticks: 480 samples at rate 48000 add 480 × 10,000,000 /
	/// 48000 = 100,000 ticks.
	/// </summary>
	internal static unsafe void PushBackData(AudioDeque* deque, int sampleCount, long time)
	{
		int free = GetFreeCount(deque);
		int count = sampleCount;
		if (count > free)
		{
			// Dropping count - free samples from the front frees exactly enough room when that
			// many are stored. With capacity 8, 6 stored and count 5, free is 2, so the 3 oldest
			// go and free becomes 5.
			ReadAndAdvance(deque, null, count - free);
			free = GetFreeCount(deque);
			// Only reached when count is larger than the whole capacity, since even an empty
			// buffer cannot hold it.
			if (count > free)
			{
				DebugLog.WriteLine("couldnot push back data. AudioDeque overflow!");
				count = free;
			}
		}
		int secondPart;
		int firstPart;
		// The write is split at the buffer end. With capacity 8, write index 6 and count 5, two
		// samples go to slots 6–7 and three wrap to slots 0–2, and the write index becomes (6 + 5)
		// % 8 = 3.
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
			// MemorySet takes a byte count, so firstPart samples are firstPart * 4 bytes from the
			// write slot.
			MemorySet((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), 0, (uint)(firstPart * 4));
		}
		if (secondPart > 0)
		{
			MemorySet((int*)*(int*)((nint)deque + 8), 0, (uint)(secondPart * 4));
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * TimeSpan.TicksPerSecond / *(long*)((nint)deque + 32);
	}

	/// <summary>
	/// Drops or copies out up to requested samples from the front. The count is clamped to the
	/// stored count and copied only when buffer is non-null; then the read index moves forward
	/// modulo capacity and the stored count falls. With a null buffer, this is how the push methods
	/// discard the oldest samples.
	/// </summary>
	internal static unsafe void ReadAndAdvance(AudioDeque* deque, int* buffer, int requested)
	{
		int count = requested;
		if (count > *(int*)((nint)deque + 24))
		{
			count = *(int*)((nint)deque + 24);
		}
		if (buffer != null)
		{
			// PopFrontData gets the already clamped count, so its overflow check cannot fire from
			// this call.
			PopFrontData(deque, buffer, count);
		}
		*(int*)((nint)deque + 16) = (*(int*)((nint)deque + 16) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) - count;
	}

	/// <summary>
	/// Copies count samples from the read index into buffer without moving the read index;
	/// ReadAndAdvance does the moving. Asking for more than is stored logs, then throws
	/// ApplicationException through DebugLog.Assert.
	/// </summary>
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
			// Same wrap split as the push side. With capacity 8, read index 7 and count 3, one
			// sample comes from slot 7 and two from slots 0–1.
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
				// buffer must hold at least count ints, because the size passed to MemoryCopy is
				// just the byte count being copied.
				MemoryCopy(buffer, (uint)(firstPart * 4), (void*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 16) * 4), (uint)(firstPart * 4));
			}
			if (secondPart > 0)
			{
				// The wrapped part lands right after the first part in buffer, at element
				// firstPart.
				MemoryCopy(buffer + firstPart, (uint)(secondPart * 4), (void*)*(int*)((nint)deque + 8), (uint)(secondPart * 4));
			}
		}
	}

	/// <summary>
	/// Gives the time of the oldest stored sample: the end time minus the stored count in ticks. An
	/// end time of 2,000,000 ticks with 4800 samples stored at rate 48000 gives 2,000,000 −
	/// 1,000,000 = 1,000,000.
	/// </summary>
	internal static unsafe long GetPlayedTime(AudioDeque* deque)
	{
		return *(long*)((nint)deque + 40) - *(int*)((nint)deque + 24) * TimeSpan.TicksPerSecond / *(long*)((nint)deque + 32);
	}

	/// <summary>
	/// Returns the end time in ticks as last set by a push; pops leave it unchanged.
	/// </summary>
	internal static unsafe long GetDequeTime(AudioDeque* deque)
	{
		return *(long*)((nint)deque + 40);
	}

	/// <summary>
	/// Like PushBackData, but converts real samples instead of writing zeros. A bytesPerSample of 3
	/// reads packed 24-bit data; any other value reads 16-bit samples, signed or unsigned as the
	/// flag byte at offset 48 says. sampleCount counts samples, not bytes.
	/// </summary>
	internal static unsafe void PushBackShorts(AudioDeque* deque, short* samples, int sampleCount, int bytesPerSample, long time)
	{
		DebugLog.Assert(true);
		int free = GetFreeCount(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = GetFreeCount(deque);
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
				Widen24BitSamples((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (byte*)samples, firstPart);
			}
			else
			{
				Widen16BitSamples((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (void*)samples, firstPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		// The wrapped part goes to slot 0 and resumes in the source right after the first part:
		// firstPart × 3 bytes on for 24-bit data, or firstPart × 2 bytes on for 16-bit data.
		if (secondPart > 0)
		{
			if (bytesPerSample == 3)
			{
				Widen24BitSamples((int*)*(int*)((nint)deque + 8), (byte*)((nint)samples + firstPart * bytesPerSample), secondPart);
			}
			else
			{
				Widen16BitSamples((int*)*(int*)((nint)deque + 8), (void*)((nint)samples + firstPart * 2), secondPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * TimeSpan.TicksPerSecond / *(long*)((nint)deque + 32);
	}

	/// <summary>
	/// Byte-source form: a bytesPerSample of 3 reads packed 24-bit samples, and anything else reads
	/// one byte per sample, signed or shifted by 128 as the flag at 48 says.
	/// </summary>
	internal static unsafe void PushBackBytes(AudioDeque* deque, byte* samples, int sampleCount, int bytesPerSample, long time)
	{
		DebugLog.Assert(true);
		int free = GetFreeCount(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = GetFreeCount(deque);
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
				Widen24BitSamples((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), samples, firstPart);
			}
			else
			{
				Widen8BitSamples((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (void*)samples, firstPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		if (secondPart > 0)
		{
			if (bytesPerSample == 3)
			{
				Widen24BitSamples((int*)*(int*)((nint)deque + 8), (byte*)((nint)samples + firstPart * bytesPerSample), secondPart);
			}
			else
			{
				Widen8BitSamples((int*)*(int*)((nint)deque + 8), (void*)((nint)samples + firstPart), secondPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * TimeSpan.TicksPerSecond / *(long*)((nint)deque + 32);
	}

	/// <summary>
	/// Int-source form: a bytesPerSample of 3 reads packed 24-bit samples through a byte view, and
	/// anything else copies 32-bit samples, re-centering unsigned ones. The wrapped part then
	/// starts firstPart × 4 bytes into the source.
	/// </summary>
	internal static unsafe void PushBackInts(AudioDeque* deque, int* samples, int sampleCount, int bytesPerSample, long time)
	{
		DebugLog.Assert(true);
		int free = GetFreeCount(deque);
		int count = sampleCount;
		if (count > free)
		{
			ReadAndAdvance(deque, null, count - free);
			free = GetFreeCount(deque);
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
				Widen24BitSamples((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (byte*)samples, firstPart);
			}
			else
			{
				Widen32BitSamples((int*)(*(int*)((nint)deque + 8) + *(int*)((nint)deque + 20) * 4), (void*)samples, firstPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		if (secondPart > 0)
		{
			if (bytesPerSample == 3)
			{
				Widen24BitSamples((int*)*(int*)((nint)deque + 8), (byte*)((nint)samples + firstPart * bytesPerSample), secondPart);
			}
			else
			{
				Widen32BitSamples((int*)*(int*)((nint)deque + 8), (void*)((nint)samples + firstPart * 4), secondPart, *(byte*)((nint)deque + 48) != 0);
			}
		}
		*(int*)((nint)deque + 20) = (*(int*)((nint)deque + 20) + count) % *(int*)((nint)deque + 12);
		*(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + count;
		*(int*)((nint)deque + 28) = *(int*)((nint)deque + 28) + count;
		*(long*)((nint)deque + 40) = time + count * TimeSpan.TicksPerSecond / *(long*)((nint)deque + 32);
	}

	/// <summary>
	/// Maps a language to its message dictionary file name. Any value without its own case,
	/// including values outside the named ones, falls back to the English file.
	/// </summary>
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

	// Copies the native object that source points at into target.
	internal static unsafe void CopyNativeHandle(NativeHandle* source, NativeHandle* target)
	{
		*target = *source;
	}

	/// <summary>
	/// Memory passed here must come from NativeMemory allocation, since it is released with
	/// NativeMemory.Free.
	/// </summary>
	internal static unsafe void OperatorDelete(void* pointer)
	{
		NativeMemory.Free(pointer);
	}

	// Free room in the deque: capacity less count.
	internal static unsafe int GetFreeCount(AudioDeque* deque)
	{
		return *(int*)((nint)deque + 12) - *(int*)((nint)deque + 24);
	}

	// memset.
	internal static unsafe void MemorySet(int* destination, int value, uint bytes)
	{
		// Only the low byte of value is used, and bytes counts bytes, not ints.
		NativeMemory.Fill(destination, bytes, (byte)value);
	}

	// memcpy_s.
	internal static unsafe void MemoryCopy(void* destination, uint destinationSize, void* source, uint bytes)
	{
		// Buffer.MemoryCopy throws ArgumentOutOfRangeException when bytes exceeds destinationSize.
		Buffer.MemoryCopy(source, destination, destinationSize, bytes);
	}

	// Widens little-endian 24-bit samples.
	internal static unsafe void Widen24BitSamples(int* destination, byte* source, int count)
	{
		for (int i = 0; i < count; i++, source += 3)
		{
			// The top byte is read as signed so the sign carries into the upper bits. Bytes 0x00,
			// 0x00, 0x80 give -8,388,608, and 0xFF, 0xFF, 0x7F give 8,388,607.
			destination[i] = source[0] | (source[1] << 8) | ((sbyte)source[2] << 16);
		}
	}

	// Widens 8-bit samples; unsigned ones are moved down by their midpoint.
	internal static unsafe void Widen8BitSamples(int* destination, void* source, int count, bool isUnsigned)
	{
		for (int i = 0; i < count; i++)
		{
			// Unsigned 0 becomes -128 and 255 becomes 127; signed bytes are taken as they are.
			destination[i] = isUnsigned ? ((byte*)source)[i] - 128 : ((sbyte*)source)[i];
		}
	}

	// Widens 16-bit samples; unsigned ones are moved down by their midpoint.
	internal static unsafe void Widen16BitSamples(int* destination, void* source, int count, bool isUnsigned)
	{
		for (int i = 0; i < count; i++)
		{
			// Unsigned 0 becomes -32768 and 65535 becomes 32767.
			destination[i] = isUnsigned ? ((ushort*)source)[i] - 32768 : ((short*)source)[i];
		}
	}

	// Copies 32-bit samples; unsigned ones are moved down by their midpoint.
	internal static unsafe void Widen32BitSamples(int* destination, void* source, int count, bool isUnsigned)
	{
		for (int i = 0; i < count; i++)
		{
			// The unsigned subtraction wraps before the cast, so 0 becomes int.MinValue and
			// 0xFFFFFFFF becomes int.MaxValue.
			destination[i] = isUnsigned ? (int)(((uint*)source)[i] - 0x80000000u) : ((int*)source)[i];
		}
	}

	/// <summary>
	/// Three-argument form used by ApplyFloatBlock; it passes default options.
	/// </summary>
	internal static unsafe void CopyFloats(float* destination, uint count, float* source)
	{
		CopyFloats(destination, count, source, default(FloatBlockOptions));
	}

	// Moves the string pointer at +4 by offset characters.
	internal static unsafe void AdvanceCursor(CursorState* state, int offset)
	{
		*(int*)((nint)state + 4) += offset * sizeof(char);
	}

	/// <summary>
	/// Reads the record's first 32-bit field as the handle's address; a zero field gives null.
	/// </summary>
	internal static unsafe RecordHandle* GetRecordHandle(AcwRecord* record)
	{
		return (RecordHandle*)*(int*)record;
	}

	// Destructors of native types that hold nothing to free.
	internal static unsafe void DestroySlot(P0Slot* slot)
	{
	}

	internal static unsafe void DestroySlot(TeSlot* slot)
	{
	}

	internal static unsafe void DestroySlot(SySlot* slot)
	{
	}

	internal static unsafe void DestroyRecordHandle(RecordHandle* handle)
	{
	}

	internal static unsafe void DestroyAcwRecord(AcwRecord* record)
	{
	}

	internal static unsafe void DestroyChannelBase(ChannelBase* channel, RecordHandle* handle, AcwRecord* record)
	{
	}

	internal static unsafe void DestroyChannelMembers(void* handle, void* record)
	{
	}

	/// <summary>
	/// Releases memory from NativeMemory allocation; NativeMemory.Free ignores a null pointer.
	/// </summary>
	internal static unsafe void FreeVector(void* vector)
	{
		NativeMemory.Free(vector);
	}

	internal static unsafe void FreeMatrix(void* matrix)
	{
		NativeMemory.Free(matrix);
	}

	/// <summary>
	/// Squares each component. Each slot reads and writes only its own index, so destination may be
	/// the same as source.
	/// </summary>
	internal static unsafe void SquareVector2(NativeVector2Ptr* destination, NativeVector2Ptr* source)
	{
		for (int i = 0; i < 2; i++)
		{
			((float*)destination)[i] = ((float*)source)[i] * ((float*)source)[i];
		}
	}

	/// <summary>
	/// Four-component form of the same squaring, which is equally fine in place.
	/// </summary>
	internal static unsafe void SquareVector4(NativeVector4Ptr* destination, NativeVector4Ptr* source)
	{
		for (int i = 0; i < 4; i++)
		{
			((float*)destination)[i] = ((float*)source)[i] * ((float*)source)[i];
		}
	}

	/// <summary>
	/// Multiplies three components by factor; destination may be the same as source.
	/// </summary>
	internal static unsafe void ScaleVector3(NativeVector3Ptr* destination, NativeVector3Ptr* source, float factor)
	{
		for (int i = 0; i < 3; i++)
		{
			((float*)destination)[i] = ((float*)source)[i] * factor;
		}
	}

	/// <summary>
	/// A zero-length source makes the factor infinite, so the components come out NaN (0 ×
	/// infinity) rather than throwing.
	/// </summary>
	internal static unsafe void NormalizeVector3(NativeVector3Ptr* destination, NativeVector3Ptr* source)
	{
		ScaleVector3(destination, source, 1f / LengthVector3(source));
	}

	/// <summary>
	/// For (3, 4, 0) this gives 25, and LengthVector3 then gives 5.
	/// </summary>
	internal static unsafe float LengthSquaredVector3(NativeVector3Ptr* vector)
	{
		float* v = (float*)vector;
		return v[0] * v[0] + v[1] * v[1] + v[2] * v[2];
	}

	internal static unsafe float LengthVector3(NativeVector3Ptr* vector)
	{
		return MathF.Sqrt(LengthSquaredVector3(vector));
	}

	// Matrices are 16 row-major floats, m[row * 4 + col], applied to column vectors.
	internal static unsafe void IdentityMatrix(MatrixData* destination, MatrixData* source)
	{
		// i % 5 == 0 picks indices 0, 5, 10 and 15, the diagonal of a 4×4 row-major matrix; every
		// other entry is zeroed.
		float* m = (float*)destination;
		for (int i = 0; i < 16; i++)
		{
			m[i] = i % 5 == 0 ? 1f : 0f;
		}
	}

	// matrix = matrix × factor.
	private static unsafe void MultiplyMatrix(MatrixData* matrix, float* factor)
	{
		// Each result row depends only on the same row of matrix and on all of factor. So a row is
		// built in the scratch array and written back before the next row starts. factor must not
		// be matrix itself.
		float* m = (float*)matrix;
		float* row = stackalloc float[4];
		for (int r = 0; r < 4; r++)
		{
			for (int c = 0; c < 4; c++)
			{
				// Entry (r, c) is the dot product of row r of matrix with column c of factor.
				row[c] = m[r * 4] * factor[c] + m[r * 4 + 1] * factor[4 + c] + m[r * 4 + 2] * factor[8 + c] + m[r * 4 + 3] * factor[12 + c];
			}
			for (int c = 0; c < 4; c++)
			{
				m[r * 4 + c] = row[c];
			}
		}
	}

	// Rotation by radians about the axis (x, y, z), as glRotatef.
	internal static unsafe void RotateMatrix(MatrixData* matrix, float radians, float x, float y, float z)
	{
		// A zero axis makes length 0, and the divisions give NaN components that spoil the whole
		// matrix.
		float length = MathF.Sqrt(x * x + y * y + z * z);
		x /= length;
		y /= length;
		z /= length;
		float c = MathF.Cos(radians);
		float s = MathF.Sin(radians);
		float t = 1f - c;
		// Axis-angle rotation. With axis (0, 0, 1) and π/2 radians, the upper-left block becomes
		// about [0, -1; 1, 0], turning the column vector (1, 0, 0) into (0, 1, 0).
		float* r = stackalloc float[16]
		{
			x * x * t + c, x * y * t - z * s, x * z * t + y * s, 0f,
			y * x * t + z * s, y * y * t + c, y * z * t - x * s, 0f,
			x * z * t - y * s, y * z * t + x * s, z * z * t + c, 0f,
			0f, 0f, 0f, 1f
		};
		// The rotation is multiplied on the right, so for column vectors it acts before the
		// transform already in matrix.
		MultiplyMatrix(matrix, r);
	}

	// The orthographic projection of glOrtho.
	internal static unsafe void TranslateMatrix(MatrixData* matrix, float left, float right, float bottom, float top, float near, float far)
	{
		// With left 0 and right 640, x gets scale 2/640 and offset -1, so x = 0 maps to -1 and x =
		// 640 maps to 1. Equal left and right, bottom and top, or near and far divide by zero.
		float* o = stackalloc float[16]
		{
			2f / (right - left), 0f, 0f, -(right + left) / (right - left),
			0f, 2f / (top - bottom), 0f, -(top + bottom) / (top - bottom),
			0f, 0f, -2f / (far - near), -(far + near) / (far - near),
			0f, 0f, 0f, 1f
		};
		MultiplyMatrix(matrix, o);
	}

	// Gauss-Jordan elimination with partial pivoting on [m | I].
	internal static unsafe void InvertMatrix(MatrixData* matrix)
	{
		float* m = (float*)matrix;
		// Builds a 4×8 augmented array with the matrix on the left and the identity on the right.
		float* a = stackalloc float[32];
		for (int r = 0; r < 4; r++)
		{
			for (int c = 0; c < 4; c++)
			{
				a[r * 8 + c] = m[r * 4 + c];
				a[r * 8 + 4 + c] = r == c ? 1f : 0f;
			}
		}
		for (int col = 0; col < 4; col++)
		{
			// Picks the row with the largest absolute value in this column among the remaining
			// rows, which limits rounding error.
			int pivot = col;
			for (int r = col + 1; r < 4; r++)
			{
				if (MathF.Abs(a[r * 8 + col]) > MathF.Abs(a[pivot * 8 + col]))
				{
					pivot = r;
				}
			}
			for (int c = 0; c < 8; c++)
			{
				float swap = a[col * 8 + c];
				a[col * 8 + c] = a[pivot * 8 + c];
				a[pivot * 8 + c] = swap;
			}
			// A singular matrix leaves p at zero, and the division fills the row with infinities
			// or NaN instead of throwing.
			float p = a[col * 8 + col];
			for (int c = 0; c < 8; c++)
			{
				a[col * 8 + c] /= p;
			}
			// Clears this column from every other row, above and below, so the left half ends as
			// the identity.
			for (int r = 0; r < 4; r++)
			{
				if (r != col)
				{
					float k = a[r * 8 + col];
					for (int c = 0; c < 8; c++)
					{
						a[r * 8 + c] -= k * a[col * 8 + c];
					}
				}
			}
		}
		// The right half now holds the inverse and is copied back over the input.
		for (int r = 0; r < 4; r++)
		{
			for (int c = 0; c < 4; c++)
			{
				m[r * 4 + c] = a[r * 8 + 4 + c];
			}
		}
	}
}
