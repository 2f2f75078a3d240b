using System;
using System.Collections;

/// <summary>
/// Key must not be null except in a default-constructed instance; Value may be null.
/// </summary>
[Serializable()]
internal struct LanguageMapEntry {
    private string key;
    private LanguageEntry value;

    public LanguageMapEntry(string key, LanguageEntry value) {
        if(key == null) {
            throw new ArgumentNullException(StringDecoder.Decode("ᓔᓎᓢ"));
        }
        this.key = key;
        this.value = value;
    }

    public string Key {
        get {
            return this.key;
        }
        set {
            if(value == null) {
                throw new ArgumentNullException(StringDecoder.Decode("ᓟᓊᓕᓞᓎ"));
            }
            this.key = value;
        }
    }

    public LanguageEntry Value {
        get {
            return this.value;
        }
        set {
            this.value = value;
        }
    }

    public static LanguageMapEntry FromDictionaryEntry(DictionaryEntry A_0) {
        LanguageMapEntry ba;
        // Keys and values that are null are skipped, so the entry keeps its default null key
        // rather than having the setter throw. A non-string key or non-LanguageEntry value throws
        // InvalidCastException.
        ba = new LanguageMapEntry();
        if(A_0.Key != null) {
            ba.Key = (string)A_0.Key;
        }
        if(A_0.Value != null) {
            ba.Value = (LanguageEntry)A_0.Value;
        }
        return ba;
    }

    public static DictionaryEntry ToDictionaryEntry(LanguageMapEntry A_0) {
        DictionaryEntry ba;
        ba = new DictionaryEntry();
        if(A_0.Key != null) {
            ba.Key = A_0.Key;
        }
        ba.Value = A_0.Value;
        return ba;
    }
}
