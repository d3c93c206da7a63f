namespace WifiCam {
    /// <summary>
    /// The languages that have a message dictionary (Module1.GetDictionaryFileName).
    /// </summary>
    public enum Language {
        English,
        Japanese,
        SimplifiedChinese,
        TraditionalChinese,
        Spanish,
        French,
        German,
        Korean,
        Italian,
        Dutch,
        Swedish,
        Finnish,
        Russian,
        Polish,
        Portuguese
    }
}
