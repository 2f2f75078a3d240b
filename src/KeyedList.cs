using System;
using System.Collections;

#region Primary KeyedList Class

/// <summary>
/// Represents an ordered list of <see cref="LanguageMapEntry"/> elements that are accessible by key or by index.
/// </summary>
[Serializable]
internal partial class KeyedList : ILanguageMapEntryList, ILanguageMapEntryCollection, IList, ICollection, IEnumerable, ICloneable
{
	#region KeyedList Fields

	/// <summary>
	/// Represents the default capacity of a KeyedList.
	/// </summary>
	private const int DEFAULT_CAPACITY = 16;

	/// <summary>
	/// Represents the keys stored within this instance.
	/// </summary>
	private string[] _keys;

	/// <summary>
	/// Represents the values stored within this instance.
	/// </summary>
	private LanguageEntry[] _values;

	/// <summary>
	/// Represents the total number of key/value pairs stored within this instance.
	/// </summary>
	private int _count;

	/// <summary>
	/// Represents the collection member used to track the modification changes made to this list.
	/// </summary>
	[NonSerialized]
	private int _modifications;

	/// <summary>
	/// Marks the constructor that only the wrapper classes use.
	/// </summary>
	private struct ConstructorTag
	{
	}

	/// <summary>
	/// Represents the collection of keys that this list stores.
	/// </summary>
	private KeyCollection keyList;

	/// <summary>
	/// Represents the collection of values that this list stores.
	/// </summary>
	private ValueCollection valueList;

	#endregion

	#region KeyedList Constructors

	/// <summary>
	/// Initialize a new instance without allocating storage, for use by derived wrappers.
	/// </summary>
	private KeyedList(ConstructorTag tag)
	{
	}

	/// <summary>
	/// Initialize a new instance of the <see cref="KeyedList"/> class.
	/// </summary>
	public KeyedList()
	{
		_keys = new string[DEFAULT_CAPACITY];
		_values = new LanguageEntry[DEFAULT_CAPACITY];
	}

	/// <summary>
	/// Initialize a new instance of the <see cref="KeyedList"/> class
	/// with the specified initial capacity.
	/// </summary>
	public KeyedList(int capacity)
	{
		// A capacity of zero is accepted here and gives empty arrays; the first Add then grows
		// them to the default of 16.
		if (capacity < 0)
			throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᓌᓊᓙᓊᓌᓒᓝᓢ"), capacity, StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓎᓐᓊᓝᓒᓟᓎᒗ"));
		_keys = new string[capacity];
		_values = new LanguageEntry[capacity];
	}

	/// <summary>
	/// Initialize a new instance of the <see cref="KeyedList"/> class
	/// that contains the elements of the specified collection.
	/// </summary>
	public KeyedList(KeyedList collection)
	{
		if (collection == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗ"));
		// The new arrays are sized to the source's Count, so the source's entries fit without
		// growing.
		_keys = new string[collection.Count];
		_values = new LanguageEntry[collection.Count];
		AddRange(collection);
	}

	/// <summary>
	/// Initialize a new instance of the <see cref="KeyedList"/> class
	/// that contains the elements of the specified array.
	/// </summary>
	public KeyedList(LanguageMapEntry[] array)
	{
		if (array == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓊᓛᓛᓊᓢ"));
		// The arrays are sized to the input length, so AddRange fills them without growing.
		_keys = new string[array.Length];
		_values = new LanguageEntry[array.Length];
		AddRange(array);
	}

	#endregion

	#region KeyedList Properties

	/// <summary>
	/// Gets or sets the number of elements the list can hold.
	/// </summary>
	public virtual int Capacity
	{
		get { return _keys.Length; }
		set
		{
			// Setting the current length again keeps the existing arrays and does not reallocate.
			if (value == _keys.Length)
				return;
			// Shrinking below Count would drop entries, so it is rejected before any array is
			// replaced.
			if (value < _count)
				throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᒬᓊᓙᓊᓌᓒᓝᓢ"), value, StringDecoder.Decode("ᒿᓊᓕᓞᓎᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓕᓎᓜᓜᒉᓝᓑᓊᓗᒉᒬᓘᓞᓗᓝᒗ"));
			// A requested capacity of zero is only reached when Count is also zero, and it
			// allocates fresh arrays of the default length of 16 instead of empty ones.
			if (value == 0)
			{
				_keys = new string[DEFAULT_CAPACITY];
				_values = new LanguageEntry[DEFAULT_CAPACITY];
				return;
			}
			string[] newKeys = new string[value];
			LanguageEntry[] newValues = new LanguageEntry[value];
			// Only the first Count slots are copied; slots past Count are never read by the list.
			Array.Copy(_keys, 0, newKeys, 0, _count);
			Array.Copy(_values, 0, newValues, 0, _count);
			_keys = newKeys;
			_values = newValues;
		}
	}

	/// <summary>
	/// Gets the number of key/value pairs contained in the list.
	/// </summary>
	public virtual int Count
	{
		get { return _count; }
	}

	/// <summary>
	/// Gets a boolean representing if this list has a fixed size.
	/// </summary>
	public virtual bool IsFixedSize
	{
		get { return false; }
	}

	/// <summary>
	/// Gets a boolean representing if this list has read only access.
	/// </summary>
	public virtual bool IsReadOnly
	{
		get { return false; }
	}

	/// <summary>
	/// Gets a boolean representing if this list is synchronized.
	/// </summary>
	public virtual bool IsSynchronized
	{
		get { return false; }
	}

	/// <summary>
	/// Gets or sets the entry at the specified index.
	/// </summary>
	public virtual LanguageMapEntry this[int index]
	{
		get
		{
			ValidateIndex(index);
			// Each read builds a new entry from the parallel arrays, so changing the returned
			// entry does not change the list.
			return new LanguageMapEntry(_keys[index], _values[index]);
		}
		set
		{
			ValidateIndex(index);
			// The counter is bumped before the slots are written so any open enumerator sees the
			// change on its next call.
			_modifications++;
			_keys[index] = value.Key;
			_values[index] = value.Value;
		}
	}

	object IList.this[int index]
	{
		get { return LanguageMapEntry.ToDictionaryEntry(this[index]); }
		set { this[index] = LanguageMapEntry.FromDictionaryEntry((DictionaryEntry)value); }
	}

	/// <summary>
	/// Gets the keys in the list.
	/// </summary>
	public virtual IStringCollection Keys
	{
		get { return GetKeyList(); }
	}

	/// <summary>
	/// Gets an object that can be used to synchronize access to this list.
	/// </summary>
	public virtual object SyncRoot
	{
		get { return this; }
	}

	/// <summary>
	/// Gets the values in the list.
	/// </summary>
	public virtual ILanguageEntryCollection Values
	{
		get { return GetValueList(); }
	}

	#endregion

	#region KeyedList Handling Methods

	/// <summary>
	/// Adds an entry to the end of the list.
	/// </summary>
	public virtual int Add(LanguageMapEntry entry)
	{
		// Growth is only triggered when every slot is in use, so Add grows at most once per call.
		if (_count == _keys.Length)
			EnsureCapacity(_count + 1);
		_modifications++;
		_keys[_count] = entry.Key;
		_values[_count] = entry.Value;
		// Post-increment returns the index the entry was written to, which is the old Count.
		return _count++;
	}

	/// <summary>
	/// Adds an item with the specified key associated to the specified value.
	/// </summary>
	public int Add(string key, LanguageEntry value)
	{
		if (key == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓔᓎᓢ"));
		return Add(new LanguageMapEntry(key, value));
	}

	int IList.Add(object entry)
	{
		return Add((LanguageMapEntry)entry);
	}

	/// <summary>
	/// Adds the elements of another list to the end of this list.
	/// </summary>
	public virtual void AddRange(KeyedList collection)
	{
		if (collection == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗ"));
		// A synchronized wrapper holds no arrays of its own, so its entries are copied from a
		// plain copy taken under its lock.
		if (collection is SynchronizedList)
			collection = (KeyedList)collection.Clone();
		// An empty source leaves the list and its modification count untouched, so open
		// enumerators stay valid.
		if (collection.Count == 0)
			return;
		// Capacity is ensured once for the whole range before copying, so the arrays are never
		// resized part way through.
		if (_count + collection.Count > _keys.Length)
			EnsureCapacity(_count + collection.Count);
		_modifications++;
		// Copying straight from the source arrays takes only its first Count slots, which are its
		// stored entries.
		Array.Copy(collection._keys, 0, _keys, _count, collection.Count);
		Array.Copy(collection._values, 0, _values, _count, collection.Count);
		_count += collection.Count;
	}

	/// <summary>
	/// Adds the elements of an array to the end of this list.
	/// </summary>
	public virtual void AddRange(LanguageMapEntry[] array)
	{
		if (array == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓊᓛᓛᓊᓢ"));
		if (array.Length == 0)
			return;
		if (_count + array.Length > _keys.Length)
			EnsureCapacity(_count + array.Length);
		_modifications++;
		// _count advances with each copied element, so after the loop it already includes the
		// whole range.
		for (int i = 0; i < array.Length; i++, _count++)
		{
			_keys[_count] = array[i].Key;
			_values[_count] = array[i].Value;
		}
	}

	/// <summary>
	/// Removes all items from the list.
	/// </summary>
	public virtual void Clear()
	{
		// Clearing an empty list does not bump the modification count, so open enumerators stay
		// valid.
		if (_count == 0)
			return;
		_modifications++;
		// Only the used slots need clearing, since the slots past Count already hold nulls.
		Array.Clear(_keys, 0, _count);
		Array.Clear(_values, 0, _count);
		_count = 0;
	}

	/// <summary>
	/// Returns a new object that is a copy of the current instance.
	/// </summary>
	public virtual object Clone()
	{
		// The clone is sized to Count exactly, so its capacity may be smaller than this list's.
		KeyedList clone = new KeyedList(_count);
		Array.Copy(_keys, 0, clone._keys, 0, _count);
		Array.Copy(_values, 0, clone._values, 0, _count);
		clone._count = _count;
		// The clone starts with the same modification count as this list.
		clone._modifications = _modifications;
		return clone;
	}

	/// <summary>
	/// Determines whether the list contains the specified entry.
	/// </summary>
	public virtual bool Contains(LanguageMapEntry entry)
	{
		return IndexOf(entry) >= 0;
	}

	bool IList.Contains(object entry)
	{
		return Contains((LanguageMapEntry)entry);
	}

	/// <summary>
	/// Determines whether the list contains the specified key.
	/// </summary>
	public virtual bool ContainsKey(string key)
	{
		return IndexOfKey(key) >= 0;
	}

	/// <summary>
	/// Determines whether the list contains the specified value.
	/// </summary>
	public virtual bool ContainsValue(LanguageEntry value)
	{
		return IndexOfValue(value) >= 0;
	}

	/// <summary>
	/// Copies the entries into a one-dimensional array beginning at the specified index.
	/// </summary>
	public virtual void CopyTo(LanguageMapEntry[] array, int arrayIndex)
	{
		CheckTargetArray(array, arrayIndex);
		for (int i = 0; i < _count; i++)
		{
			LanguageMapEntry entry = new LanguageMapEntry(_keys[i], _values[i]);
			array.SetValue(entry, arrayIndex + i);
		}
	}

	void ICollection.CopyTo(Array array, int arrayIndex)
	{
		CheckTargetArray(array, arrayIndex);
		// The target array was checked before the cast, so null and multi-dimension arrays report
		// an argument error rather than a cast error.
		CopyTo((LanguageMapEntry[])array, arrayIndex);
	}

	/// <summary>
	/// Determines whether the specified list holds the same keys and values in the same order.
	/// </summary>
	public virtual bool Equals(KeyedList collection)
	{
		// A synchronized wrapper is compared through a plain copy of the list it wraps.
		if (collection is SynchronizedList)
			collection = (KeyedList)collection.Clone();
		// Lists of different Count are unequal without comparing any entry.
		if (collection == null || _count != collection._count)
			return false;
		for (int i = 0; i < _count; i++)
			if (_keys[i] != collection._keys[i] || _values[i] != collection._values[i])
				return false;
		return true;
	}

	/// <summary>
	/// Gets the value at the specified index.
	/// </summary>
	public virtual LanguageEntry GetByIndex(int index)
	{
		ValidateIndex(index);
		return _values[index];
	}

	/// <summary>
	/// Gets the value associated with the specified key.
	/// </summary>
	public virtual LanguageEntry GetByKey(string key)
	{
		// A missing key returns null, which cannot be told apart from a key stored with a null
		// value.
		int i = IndexOfKey(key);
		if (i >= 0)
			return _values[i];
		return null;
	}

	/// <summary>
	/// Returns an enumerator that iterates through the list.
	/// </summary>
	public virtual ILanguageMapEntryEnumerator GetEnumerator()
	{
		return new EntryEnumerator(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return (IEnumerator)GetEnumerator();
	}

	/// <summary>
	/// Gets the key at the specified index.
	/// </summary>
	public virtual string GetKey(int index)
	{
		ValidateIndex(index);
		return _keys[index];
	}

	/// <summary>
	/// Gets the keys contained within the list.
	/// </summary>
	public virtual IStringList GetKeyList()
	{
		// The key view is created on first use and then reused; it reads from this list, so it
		// reflects later changes.
		if (keyList == null) keyList = new KeyCollection(this);
		return keyList;
	}

	/// <summary>
	/// Gets the values contained within the list.
	/// </summary>
	public virtual ILanguageEntryList GetValueList()
	{
		// The value view is created on first use and then reused, and it reads live from this
		// list.
		if (valueList == null)
			valueList = new ValueCollection(this);
		return valueList;
	}

	/// <summary>
	/// Returns the zero-based index of the specified entry, or -1 if it is not found.
	/// </summary>
	public virtual int IndexOf(LanguageMapEntry entry)
	{
		for (int i = 0; i < _count; i++)
			if (entry.Key == _keys[i] && entry.Value == _values[i])
				return i;
		return -1;
	}

	int IList.IndexOf(object entry)
	{
		return IndexOf((LanguageMapEntry)entry);
	}

	/// <summary>
	/// Returns the zero-based index of the specified key, or -1 if it is not found.
	/// </summary>
	public virtual int IndexOfKey(string key)
	{
		// Null keys are rejected here, so every keyed lookup, removal and set that goes through
		// IndexOfKey also rejects null.
		if (key == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓔᓎᓢ"));
		// The search is limited to the first Count slots so unused slots are never matched; with
		// duplicate keys the lowest index is returned.
		return Array.IndexOf(_keys, key, 0, _count);
	}

	/// <summary>
	/// Returns the zero-based index of the specified value, or -1 if it is not found.
	/// </summary>
	public virtual int IndexOfValue(LanguageEntry value)
	{
		// A null value can be searched for and matches the first null stored in the used range.
		return Array.IndexOf(_values, value, 0, _count);
	}

	/// <summary>
	/// Inserts an entry at the specified index.
	/// </summary>
	public virtual void Insert(int index, LanguageMapEntry entry)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᓒᓗᓍᓎᓡ"), index, StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓎᓐᓊᓝᓒᓟᓎᒗ"));
		// An index equal to Count is allowed and appends the entry at the end.
		if (index > _count)
			throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᓒᓗᓍᓎᓡ"), index, StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓌᓊᓗᓗᓘᓝᒉᓎᓡᓌᓎᓎᓍᒉᒬᓘᓞᓗᓝᒗ"));
		if (_count == _keys.Length)
			EnsureCapacity(_count + 1);
		_modifications++;
		// Entries from index onward are shifted up one place only when inserting before the end;
		// for a count of 4 and index 1, entries 1 to 3 move to slots 2 to 4.
		if (index < _count)
		{
			Array.Copy(_keys, index, _keys, index + 1, _count - index);
			Array.Copy(_values, index, _values, index + 1, _count - index);
		}
		_keys[index] = entry.Key;
		_values[index] = entry.Value;
		_count++;
	}

	void IList.Insert(int index, object entry)
	{
		Insert(index, (LanguageMapEntry)entry);
	}

	/// <summary>
	/// Removes the specified entry.
	/// </summary>
	public virtual void Remove(LanguageMapEntry entry)
	{
		int i = IndexOf(entry);
		if (i >= 0)
			RemoveAt(i);
	}

	/// <summary>
	/// Removes the entry with the specified key.
	/// </summary>
	public virtual void RemoveByKey(string key)
	{
		int i = IndexOfKey(key);
		if (i >= 0)
			RemoveAt(i);
	}

	void IList.Remove(object entry)
	{
		Remove((LanguageMapEntry)entry);
	}

	/// <summary>
	/// Removes the entry at the specified index.
	/// </summary>
	public virtual void RemoveAt(int index)
	{
		ValidateIndex(index);
		_modifications++;
		// The pre-decrement makes _count the index of the last used slot, so the shift moves only
		// the entries after index and the slot freed at the end is the one cleared below; for a
		// count of 5 and index 1, entries 2 to 4 move down one place and slot 4 is cleared.
		if (index < --_count)
		{
			Array.Copy(_keys, index + 1, _keys, index, _count - index);
			Array.Copy(_values, index + 1, _values, index, _count - index);
		}
		// Clearing the vacated slot drops the list's reference to the removed key and value, so
		// the arrays hold nothing beyond Count.
		_keys[_count] = null;
		_values[_count] = null;
	}

	/// <summary>
	/// Sets the value at the specified index.
	/// </summary>
	public virtual void SetByIndex(int index, LanguageEntry value)
	{
		ValidateIndex(index);
		_modifications++;
		_values[index] = value;
	}

	/// <summary>
	/// Sets the value for the specified key, adding a new entry when the key is not present.
	/// </summary>
	public virtual int SetByKey(string key, LanguageEntry value)
	{
		// An existing key has its value replaced in place and keeps its index; otherwise the pair
		// is appended and its new index returned.
		int i = IndexOfKey(key);
		if (i >= 0)
		{
			_modifications++;
			_values[i] = value;
			return i;
		}
		return Add(key, value);
	}

	/// <summary>
	/// Returns a thread-safe wrapper around the specified list.
	/// </summary>
	public static KeyedList Synchronized(KeyedList collection)
	{
		if (collection == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗ"));
		return new SynchronizedList(collection);
	}

	/// <summary>
	/// Copies the entries to a new array.
	/// </summary>
	public virtual LanguageMapEntry[] ToArray()
	{
		LanguageMapEntry[] array = new LanguageMapEntry[_count];
		CopyTo(array, 0);
		return array;
	}

	/// <summary>
	/// Sets the capacity to the actual number of entries.
	/// </summary>
	public virtual void TrimToSize()
	{
		// Trimming an empty list leaves a capacity of 16, because a capacity of zero is turned
		// into the default.
		Capacity = _count;
	}

	#endregion

	#region KeyedList Validation Methods

	private void CheckEnumIndex(int index)
	{
		// Index -1 means MoveNext has not been called yet or Reset was called, and an index equal
		// to Count means enumeration has passed the end; reading Current in either state throws.
		if (index < 0 || index >= _count)
			throw new InvalidOperationException(StringDecoder.Decode("ᒮᓗᓞᓖᓎᓛᓊᓝᓘᓛᒉᓒᓜᒉᓗᓘᓝᒉᓘᓗᒉᓊᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᒉᓎᓕᓎᓖᓎᓗᓝᒗ"));
	}

	private void CheckVersion(int version)
	{
		// Every mutating method bumps _modifications, so a version captured at enumerator creation
		// that no longer matches means the list changed while it was being enumerated.
		if (version != _modifications)
			throw new InvalidOperationException(StringDecoder.Decode("ᒮᓗᓞᓖᓎᓛᓊᓝᓘᓛᒉᓒᓗᓟᓊᓕᓒᓍᓊᓝᓎᓍᒉᓋᓢᒉᓖᓘᓍᓒᓏᓒᓌᓊᓝᓒᓘᓗᒉᓝᓘᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᒗ"));
	}

	private void CheckTargetArray(Array array, int arrayIndex)
	{
		if (array == null)
			throw new ArgumentNullException(StringDecoder.Decode("ᓊᓛᓛᓊᓢ"));
		// Only single-dimension arrays are accepted because entries are written by one linear
		// index.
		if (array.Rank > 1)
			throw new ArgumentException(StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓞᓕᓝᓒᓍᓒᓖᓎᓗᓜᓒᓘᓗᓊᓕᒗ"), StringDecoder.Decode("ᓊᓛᓛᓊᓢ"));
		if (arrayIndex < 0)
			throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᓊᓛᓛᓊᓢᒲᓗᓍᓎᓡ"), arrayIndex, StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓎᓐᓊᓝᓒᓟᓎᒗ"));
		// A start index at or past the end is allowed only when there is nothing to copy, so an
		// empty list may be copied into an empty array.
		if (arrayIndex >= array.Length && _count > 0)
			throw new ArgumentException(StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓖᓞᓜᓝᒉᓋᓎᒉᓕᓎᓜᓜᒉᓝᓑᓊᓗᒉᓊᓛᓛᓊᓢᒉᓕᓎᓗᓐᓝᓑᒗ"), StringDecoder.Decode("ᓊᓛᓛᓊᓢᒲᓗᓍᓎᓡ"));
		// Written as a subtraction so the check compares Count with the space left after
		// arrayIndex; for an array of length 10 and arrayIndex 7, at most 3 entries fit.
		if (_count > array.Length - arrayIndex)
			throw new ArgumentException(StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓜᓎᓌᓝᓒᓘᓗᒉᓖᓞᓜᓝᒉᓋᓎᒉᓕᓊᓛᓐᓎᒉᓎᓗᓘᓞᓐᓑᒉᓏᓘᓛᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᒗ"), StringDecoder.Decode("ᓊᓛᓛᓊᓢ"));
	}

	private void EnsureCapacity(int minimum)
	{
		// Growth doubles the current length, or starts at 16 from an empty array, and is raised to
		// the requested minimum when doubling falls short; with a length of 16 and a minimum of
		// 40, the new capacity is 40 rather than 32.
		int newCapacity = _keys.Length == 0 ? DEFAULT_CAPACITY : _keys.Length * 2;
		if (newCapacity < minimum)
			newCapacity = minimum;
		// Growth goes through the Capacity setter, so the copy of the first Count entries into the
		// new arrays happens in one place.
		Capacity = newCapacity;
	}

	private void ValidateIndex(int index)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᓒᓗᓍᓎᓡ"), index, StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓎᓐᓊᓝᓒᓟᓎᒗ"));
		if (index >= _count)
			throw new ArgumentOutOfRangeException(StringDecoder.Decode("ᓒᓗᓍᓎᓡ"), index, StringDecoder.Decode("ᒪᓛᓐᓞᓖᓎᓗᓝᒉᓖᓞᓜᓝᒉᓋᓎᒉᓕᓎᓜᓜᒉᓝᓑᓊᓗᒉᒬᓘᓞᓗᓝᒗ"));
	}

	#endregion

	#region Enumerable Structures

	/// <summary>
	/// Represents the enumerator over the entries of a KeyedList instance.
	/// </summary>
	[Serializable]
	private sealed class EntryEnumerator : ILanguageMapEntryEnumerator, IDictionaryEnumerator, IEnumerator
	{
		private readonly KeyedList _collection;
		private readonly int _version;
		private int _currentIndex;

		internal EntryEnumerator(KeyedList collection)
		{
			this._collection = collection;
			// The modification count at this moment is the version every later read and move is
			// checked against.
			this._version = collection._modifications;
			this._currentIndex = -1;
		}

		public LanguageMapEntry Current
		{
			get { return Entry; }
		}

		object IEnumerator.Current
		{
			get { return LanguageMapEntry.ToDictionaryEntry(Entry); }
		}

		public LanguageMapEntry Entry
		{
			get
			{
				// The index is checked before the version so reading before the first MoveNext
				// reports the position error.
				_collection.CheckEnumIndex(_currentIndex);
				_collection.CheckVersion(_version);
				return new LanguageMapEntry(_collection._keys[_currentIndex], _collection._values[_currentIndex]);
			}
		}

		DictionaryEntry IDictionaryEnumerator.Entry
		{
			get { return LanguageMapEntry.ToDictionaryEntry(Entry); }
		}

		public string Key
		{
			get
			{
				_collection.CheckEnumIndex(_currentIndex);
				_collection.CheckVersion(_version);
				return _collection._keys[_currentIndex];
			}
		}

		object IDictionaryEnumerator.Key
		{
			get { return Key; }
		}

		public LanguageEntry Value
		{
			get
			{
				_collection.CheckEnumIndex(_currentIndex);
				_collection.CheckVersion(_version);
				return _collection._values[_currentIndex];
			}
		}

		object IDictionaryEnumerator.Value
		{
			get { return Value; }
		}

		public bool MoveNext()
		{
			_collection.CheckVersion(_version);
			// The index is advanced even when it runs past the end, so a later read of Current
			// throws until Reset is called.
			return ++_currentIndex < _collection.Count;
		}

		public void Reset()
		{
			_collection.CheckVersion(_version);
			_currentIndex = -1;
		}
	}

	/// <summary>
	/// Represents the read-only collection of keys of a KeyedList instance.
	/// </summary>
	[Serializable]
	public sealed class KeyCollection : IStringList, IStringCollection, IList, ICollection, IEnumerable
	{
		private KeyedList _collection;

		internal KeyCollection(KeyedList collection)
		{
			this._collection = collection;
		}

		public int Count
		{
			get { return _collection.Count; }
		}

		public bool IsReadOnly
		{
			// The key view rejects every change; keys are changed only through the owning list.
			get { return true; }
		}

		public bool IsFixedSize
		{
			get { return true; }
		}

		public bool IsSynchronized
		{
			get { return _collection.IsSynchronized; }
		}

		public string this[int index]
		{
			get { return _collection.GetKey(index); }
			set { throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ")); }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ")); }
		}

		public object SyncRoot
		{
			get { return _collection.SyncRoot; }
		}

		public int Add(string key)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		int IList.Add(object key)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public void Clear()
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public bool Contains(string key)
		{
			return _collection.ContainsKey(key);
		}

		bool IList.Contains(object key)
		{
			return Contains((string)key);
		}

		public void CopyTo(string[] array, int arrayIndex)
		{
			_collection.CheckTargetArray(array, arrayIndex);
			// Only the first Count keys are copied, starting at arrayIndex in the target.
			Array.Copy(_collection._keys, 0, array, arrayIndex, _collection.Count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			_collection.CheckTargetArray(array, arrayIndex);
			CopyTo((string[])array, arrayIndex);
		}

		public IStringEnumerator GetEnumerator()
		{
			return new KeyEnumerator(_collection);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		public int IndexOf(string key)
		{
			return _collection.IndexOfKey(key);
		}

		int IList.IndexOf(object key)
		{
			return IndexOf((string)key);
		}

		public void Insert(int index, string key)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		void IList.Insert(int index, object key)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public void Remove(string key)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		void IList.Remove(object key)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}
	}

	/// <summary>
	/// Represents the enumerator over the keys of a KeyedList instance.
	/// </summary>
	[Serializable]
	private sealed class KeyEnumerator : IStringEnumerator, IEnumerator
	{
		private readonly KeyedList _collection;
		private readonly int _version;
		private int _currentIndex;

		internal KeyEnumerator(KeyedList collection)
		{
			this._collection = collection;
			this._version = collection._modifications;
			this._currentIndex = -1;
		}

		public string Current
		{
			get
			{
				_collection.CheckEnumIndex(_currentIndex);
				_collection.CheckVersion(_version);
				return _collection._keys[_currentIndex];
			}
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		public bool MoveNext()
		{
			_collection.CheckVersion(_version);
			return ++_currentIndex < _collection.Count;
		}

		public void Reset()
		{
			_collection.CheckVersion(_version);
			_currentIndex = -1;
		}
	}

	/// <summary>
	/// Represents the read-only collection of values of a KeyedList instance.
	/// </summary>
	[Serializable]
	public sealed class ValueCollection : ILanguageEntryList, ILanguageEntryCollection, IList, ICollection, IEnumerable
	{
		private KeyedList _collection;

		internal ValueCollection(KeyedList collection)
		{
			this._collection = collection;
		}

		public int Count
		{
			get { return _collection.Count; }
		}

		public bool IsReadOnly
		{
			// The value view rejects every change; values are changed only through the owning
			// list.
			get { return true; }
		}

		public bool IsFixedSize
		{
			get { return true; }
		}

		public bool IsSynchronized
		{
			get { return _collection.IsSynchronized; }
		}

		public LanguageEntry this[int index]
		{
			get { return _collection.GetByIndex(index); }
			set { throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ")); }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ")); }
		}

		public object SyncRoot
		{
			get { return _collection.SyncRoot; }
		}

		public int Add(LanguageEntry value)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		int IList.Add(object value)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public void Clear()
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public bool Contains(LanguageEntry value)
		{
			return _collection.ContainsValue(value);
		}

		bool IList.Contains(object value)
		{
			return Contains((LanguageEntry)value);
		}

		public void CopyTo(LanguageEntry[] array, int arrayIndex)
		{
			_collection.CheckTargetArray(array, arrayIndex);
			// Only the first Count values are copied, starting at arrayIndex in the target.
			Array.Copy(_collection._values, 0, array, arrayIndex, _collection.Count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			_collection.CheckTargetArray(array, arrayIndex);
			CopyTo((LanguageEntry[])array, arrayIndex);
		}

		public ILanguageEntryEnumerator GetEnumerator()
		{
			return new ValueEnumerator(_collection);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		public int IndexOf(LanguageEntry value)
		{
			return _collection.IndexOfValue(value);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf((LanguageEntry)value);
		}

		public void Insert(int index, LanguageEntry value)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		void IList.Insert(int index, object value)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public void Remove(LanguageEntry value)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		void IList.Remove(object value)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException(StringDecoder.Decode("ᒻᓎᓊᓍᒖᓘᓗᓕᓢᒉᓌᓘᓕᓕᓎᓌᓝᓒᓘᓗᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓖᓘᓍᓒᓏᓒᓎᓍᒗ"));
		}
	}

	/// <summary>
	/// Represents the enumerator over the values of a KeyedList instance.
	/// </summary>
	[Serializable]
	private sealed class ValueEnumerator : ILanguageEntryEnumerator, IEnumerator
	{
		private readonly KeyedList _collection;
		private readonly int _version;
		private int _currentIndex;

		internal ValueEnumerator(KeyedList collection)
		{
			this._collection = collection;
			this._version = collection._modifications;
			this._currentIndex = -1;
		}

		public LanguageEntry Current
		{
			get
			{
				_collection.CheckEnumIndex(_currentIndex);
				_collection.CheckVersion(_version);
				return _collection._values[_currentIndex];
			}
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		public bool MoveNext()
		{
			_collection.CheckVersion(_version);
			return ++_currentIndex < _collection.Count;
		}

		public void Reset()
		{
			_collection.CheckVersion(_version);
			_currentIndex = -1;
		}
	}

	#endregion

	#region Synchronized Wrapper

	/// <summary>
	/// Represents a thread-safe wrapper around a KeyedList instance.
	/// </summary>
	[Serializable]
	private sealed class SynchronizedList : KeyedList
	{
		private KeyedList _list;
		private object _syncRoot;

		/// <summary>
		/// The base constructor that allocates no arrays is used, since every member of this
		/// wrapper forwards to the wrapped list.
		/// </summary>
		internal SynchronizedList(KeyedList collection)
			: base(default(ConstructorTag))
		{
			this._list = collection;
			// The wrapper locks on the wrapped list's SyncRoot, so code locking on the original
			// list and code using this wrapper share one lock.
			this._syncRoot = collection.SyncRoot;
		}

		public override int Capacity
		{
			get { lock (_syncRoot) { return _list.Capacity; } }
			set { lock (_syncRoot) { _list.Capacity = value; } }
		}

		public override int Count
		{
			get { lock (_syncRoot) { return _list.Count; } }
		}

		public override bool IsFixedSize
		{
			// Fixed size and read-only state never change, so they are read without taking the
			// lock.
			get { return _list.IsFixedSize; }
		}

		public override bool IsReadOnly
		{
			get { return _list.IsReadOnly; }
		}

		public override bool IsSynchronized
		{
			// The wrapper always reports itself as synchronized, while the wrapped list keeps
			// reporting false.
			get { return true; }
		}

		public override LanguageMapEntry this[int index]
		{
			get { lock (_syncRoot) { return _list[index]; } }
			set { lock (_syncRoot) { _list[index] = value; } }
		}

		public override IStringCollection Keys
		{
			get { lock (_syncRoot) { return _list.Keys; } }
		}

		public override object SyncRoot
		{
			get { return _syncRoot; }
		}

		public override ILanguageEntryCollection Values
		{
			get { lock (_syncRoot) { return _list.Values; } }
		}

		public override int Add(LanguageMapEntry entry)
		{
			lock (_syncRoot) { return _list.Add(entry); }
		}

		public override void AddRange(KeyedList collection)
		{
			lock (_syncRoot) { _list.AddRange(collection); }
		}

		public override void AddRange(LanguageMapEntry[] array)
		{
			lock (_syncRoot) { _list.AddRange(array); }
		}

		public override void Clear()
		{
			lock (_syncRoot) { _list.Clear(); }
		}

		public override object Clone()
		{
			// The clone is a plain list copied under the lock, not another synchronized wrapper.
			lock (_syncRoot) { return _list.Clone(); }
		}

		public override bool Contains(LanguageMapEntry entry)
		{
			lock (_syncRoot) { return _list.Contains(entry); }
		}

		public override bool ContainsKey(string key)
		{
			lock (_syncRoot) { return _list.ContainsKey(key); }
		}

		public override bool ContainsValue(LanguageEntry value)
		{
			lock (_syncRoot) { return _list.ContainsValue(value); }
		}

		public override void CopyTo(LanguageMapEntry[] array, int index)
		{
			lock (_syncRoot) { _list.CopyTo(array, index); }
		}

		public override bool Equals(KeyedList collection)
		{
			lock (_syncRoot) { return _list.Equals(collection); }
		}

		public override LanguageEntry GetByIndex(int index)
		{
			lock (_syncRoot) { return _list.GetByIndex(index); }
		}

		public override LanguageEntry GetByKey(string key)
		{
			lock (_syncRoot) { return _list.GetByKey(key); }
		}

		public override ILanguageMapEntryEnumerator GetEnumerator()
		{
			// The enumerator is created under the lock, but moving through it later runs outside
			// the lock and relies on the version check of the wrapped list.
			lock (_syncRoot) { return _list.GetEnumerator(); }
		}

		public override string GetKey(int index)
		{
			lock (_syncRoot) { return _list.GetKey(index); }
		}

		public override IStringList GetKeyList()
		{
			lock (_syncRoot) { return _list.GetKeyList(); }
		}

		public override ILanguageEntryList GetValueList()
		{
			lock (_syncRoot) { return _list.GetValueList(); }
		}

		public override int IndexOf(LanguageMapEntry entry)
		{
			lock (_syncRoot) { return _list.IndexOf(entry); }
		}

		public override int IndexOfKey(string key)
		{
			lock (_syncRoot) { return _list.IndexOfKey(key); }
		}

		public override int IndexOfValue(LanguageEntry value)
		{
			lock (_syncRoot) { return _list.IndexOfValue(value); }
		}

		public override void Insert(int index, LanguageMapEntry entry)
		{
			lock (_syncRoot) { _list.Insert(index, entry); }
		}

		public override void Remove(LanguageMapEntry entry)
		{
			lock (_syncRoot) { _list.Remove(entry); }
		}

		public override void RemoveByKey(string key)
		{
			lock (_syncRoot) { _list.RemoveByKey(key); }
		}

		public override void RemoveAt(int index)
		{
			lock (_syncRoot) { _list.RemoveAt(index); }
		}

		public override void SetByIndex(int index, LanguageEntry value)
		{
			lock (_syncRoot) { _list.SetByIndex(index, value); }
		}

		public override int SetByKey(string key, LanguageEntry value)
		{
			lock (_syncRoot) { return _list.SetByKey(key, value); }
		}

		public override LanguageMapEntry[] ToArray()
		{
			lock (_syncRoot) { return _list.ToArray(); }
		}

		public override void TrimToSize()
		{
			lock (_syncRoot) { _list.TrimToSize(); }
		}
	}

	#endregion
}
#endregion
