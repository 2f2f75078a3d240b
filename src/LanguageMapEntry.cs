/*
 * A serializable key/value struct that pairs a string key with a LanguageEntry and converts to and
 * from the non-generic DictionaryEntry. The constructor and the Key setter reject a null key, but
 * a default-constructed struct still carries a null key, and both conversion methods allow for
 * that.
 */
using System;
using System.Collections;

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

    public static LanguageMapEntry FromDictionaryEntry(DictionaryEntry entry) {
        LanguageMapEntry mapEntry;
        mapEntry = new LanguageMapEntry();
        // Checking for null first avoids the setter's throw, so a null key leaves Key null; a key
        // that is not a string throws InvalidCastException at the cast.
        if(entry.Key != null) {
            mapEntry.Key = (string)entry.Key;
        }
        if(entry.Value != null) {
            mapEntry.Value = (LanguageEntry)entry.Value;
        }
        return mapEntry;
    }

    public static DictionaryEntry ToDictionaryEntry(LanguageMapEntry mapEntry) {
        DictionaryEntry entry;
        entry = new DictionaryEntry();
        // A null key is simply left unset, while Value is copied across even when it is null.
        if(mapEntry.Key != null) {
            entry.Key = mapEntry.Key;
        }
        entry.Value = mapEntry.Value;
        return entry;
    }
}
