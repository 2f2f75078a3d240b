using System;
using System.Collections;

/// <summary>
/// A collection that stores <see cref='System.Reflection.Assembly'/> objects.
/// </summary>
/// <seealso cref='AssemblyList'/>
[Serializable()]
internal partial class AssemblyList : IAssemblyList, IAssemblyCollection, System.Collections.IList, System.ICloneable
{
	private System.Reflection.Assembly[] items;
	private int size;
	/// <summary>
	/// The version is not serialized, so a deserialized list restarts its count at zero.
	/// </summary>
	[NonSerialized]
	private int version;

	/// <summary>
	/// Marks the constructor that only the wrapper classes use.
	/// </summary>
	private struct ConstructorTag
	{
	}

	/// <summary>
	/// Used only by the wrapper classes. It leaves items null, so every wrapper must override each
	/// member that would otherwise touch the base array.
	/// </summary>
	private AssemblyList(AssemblyList.ConstructorTag tag)
	{
	}

	/// <summary>
	/// Initializes a new instance of <see cref='AssemblyList'/> with default initial capacity.
	/// </summary>
	public AssemblyList()
	{
		this.items = new System.Reflection.Assembly[16];
	}

	/// <summary>
	/// Initializes a new instance of <see cref='AssemblyList'/> with the specified initial capacity.
	/// </summary>
	/// <param name="capacity">
	/// The initial number of elements that the collection can contain.
	/// </param>
	/// <seealso cref='AssemblyList.Capacity'/>
	public AssemblyList(int capacity)
	{
		if (capacity < 0)
			throw new ArgumentOutOfRangeException("capacity", capacity, "InvalidLowerBoundArgument");
		this.items = new System.Reflection.Assembly[capacity];
	}

	/// <summary>
	/// Initializes a new instance of <see cref='AssemblyList'/> based on another <see cref='AssemblyList'/>.
	/// </summary>
	/// <param name="collection">
	/// A <see cref='AssemblyList'/> from which the contents are copied.
	/// </param>
	public AssemblyList(AssemblyList collection)
	{
		if (collection == null)
			throw new ArgumentNullException("collection");
		// The new array is sized exactly to the source; when the source is empty the array has
		// length 0, and EnsureCapacity later grows it to 16.
		this.items = new System.Reflection.Assembly[collection.Count];
		this.AddRange(collection);
	}

	/// <summary>
	/// Initializes a new instance of <see cref='AssemblyList'/> containing any array of <see cref='System.Reflection.Assembly'/> objects.
	/// </summary>
	/// <param name='array'> 
	/// A array of <see cref='System.Reflection.Assembly'/> objects with which to intialize the collection
	/// </param>
	public AssemblyList(System.Reflection.Assembly[] array)
	{
		if (array == null)
			throw new ArgumentNullException("array");
		this.items = new System.Reflection.Assembly[array.Length];
		this.AddRange(array);
	}

	/// <summary>
	/// Gets the elements of this collection.
	/// </summary>
	protected virtual System.Reflection.Assembly[] InnerArray
	{
		get
		{
			return this.items;
		}
	}

	/// <summary>
	/// Gets or sets the number of elements that the <see cref='AssemblyList'/> can contain.
	/// </summary>
	/// <value>
	/// The number of elements that the <see cref='AssemblyList'/> can contain.
	/// </value>
	/// <seealso cref='AssemblyList.Count'/>
	public virtual int Capacity
	{
		get
		{
			return this.items.Length;
		}
		set
		{
			if (value == this.items.Length)
				return;
			// Shrinking below the element count would drop stored entries, so it is refused.
			// TrimToSize relies on this check passing when capacity equals size.
			if (value < this.size)
				throw new ArgumentOutOfRangeException("value", value, "InvalidNewCapacity");
			// A requested capacity of zero yields a fresh 16-slot array, so the backing array is
			// never left empty by this setter. This is only reachable when the list holds no
			// elements, since smaller-than-size values throw above.
			if (value == 0)
			{
				this.items = new System.Reflection.Assembly[16];
			}
			else
			{
				System.Reflection.Assembly[] newItems = new System.Reflection.Assembly[value];
				System.Array.Copy(this.items, newItems, this.size);
				this.items = newItems;
			}
		}
	}

	/// <summary>
	/// Gets the number of elements actually contained in the <see cref='AssemblyList'/>.
	/// </summary>
	/// <seealso cref='AssemblyList.Capacity'/>
	public virtual int Count
	{
		get
		{
			return this.size;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the <see cref='AssemblyList'/> has a fixed size.
	/// </summary>
	public virtual bool IsFixedSize
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the <see cref='AssemblyList'/> is read-only.
	/// </summary>
	public virtual bool IsReadOnly
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether access to the <see cref='AssemblyList'/> is synchronized.
	/// </summary>
	public virtual bool IsSynchronized
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Always gets false.
	/// </summary>
	public virtual bool IsUnique
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Sets or gets the element at the given index.
	/// </summary>
	public virtual System.Reflection.Assembly this[int index]
	{
		get
		{
			this.ValidateIndex(index);
			return this.items[index];
		}
		set
		{
			this.ValidateIndex(index);
			++this.version;
			this.items[index] = value;
		}
	}

	object IList.this[int index]
	{
		get
		{
			return this[index];
		}
		set
		{
			this[index] = (System.Reflection.Assembly) value;
		}
	}

	/// <summary>
	/// Gets an object that can be used to synchronize access to the <see cref='AssemblyList'/>.
	/// </summary>
	public virtual object SyncRoot
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// Adds a <see cref='System.Reflection.Assembly'/> with the specified value to the 
	/// <see cref='AssemblyList'/> .
	/// </summary>
	/// <param name="value">The <see cref='System.Reflection.Assembly'/> to add.</param>
	/// <returns>
	/// The index at which the new element was inserted.
	/// </returns>
	/// <seealso cref='AssemblyList.AddRange(AssemblyList)'/>
	public virtual int Add(System.Reflection.Assembly value)
	{
		if (this.size == this.items.Length)
			this.EnsureCapacity(this.size + 1);
		// The version is bumped on every mutation so that live enumerators fail on their next
		// MoveNext, Current or Reset.
		++this.version;
		this.items[this.size] = value;
		int index;
		// Returns the index of the new element, which is the size before the increment.
		this.size = (index = this.size) + 1;
		return index;
	}

	int IList.Add(object value)
	{
		return this.Add((System.Reflection.Assembly) value);
	}

	/// <summary>
	/// Adds the contents of another <see cref='AssemblyList'/> to the end of the collection.
	/// </summary>
	/// <param name="collection">
	/// A <see cref='AssemblyList'/> containing the objects to add to the collection.
	/// </param>
	/// <seealso cref='AssemblyList.Add'/>
	public virtual void AddRange(AssemblyList collection)
	{
		if (collection == null)
			throw new ArgumentNullException("collection");
		if (collection.Count == 0)
			return;
		if (this.size + collection.Count > this.items.Length)
			this.EnsureCapacity(this.size + collection.Count);
		++this.version;
		// Reads the source's InnerArray, so a wrapper passed in here supplies the array of the
		// list it wraps. Only the first Count entries are copied.
		System.Array.Copy(collection.InnerArray, 0, this.items, this.size, collection.Count);
		this.size += collection.Count;
	}

	/// <summary>
	/// Adds the elements of an array to the end of the collection.
	/// </summary>
	/// <param name="array">
	/// An array containing the objects to add to the collection.
	/// </param>
	/// <seealso cref='AssemblyList.Add'/>
	public virtual void AddRange(System.Reflection.Assembly[] array)
	{
		if (array == null)
			throw new ArgumentNullException("array");
		if (array.Length == 0)
			return;
		if (this.size + array.Length > this.items.Length)
			this.EnsureCapacity(this.size + array.Length);
		++this.version;
		System.Array.Copy(array, 0, this.items, this.size, array.Length);
		this.size += array.Length;
	}

	/// <summary>
	/// Searches the sorted collection for an element using the default comparer.
	/// </summary>
	/// <param name="value">The element to locate.</param>
	/// <returns>
	/// The zero-based index of <paramref name='value'/> in the 
	/// <see cref='AssemblyList'/>, if found; otherwise, a negative number.
	/// </returns>
	/// <seealso cref='AssemblyList.IndexOf'/>
	public virtual int BinarySearch(System.Reflection.Assembly value)
	{
		// Only the first size slots are searched. The result is meaningful only if that range is
		// sorted, and a missing value yields the bitwise complement of its insertion point.
		return System.Array.BinarySearch((System.Array) this.items, 0, this.size, (object) value);
	}

	/// <summary>
	/// Clears the contents of the <see cref='AssemblyList'/>.
	/// </summary>
	public virtual void Clear()
	{
		if (this.size == 0)
			return;
		++this.version;
		System.Array.Clear(this.items, 0, this.size);
		this.size = 0;
	}

	/// <summary>
	/// Creates a shallow copy of the <see cref='AssemblyList'/>.
	/// </summary>
	/// <returns>A new <see cref='AssemblyList'/> with a shallow copy of the collection data.</returns>
	public virtual object Clone()
	{
		// The clone's capacity equals the current element count rather than the source's capacity.
		AssemblyList list = new AssemblyList(this.size);
		System.Array.Copy(this.items, 0, list.items, 0, this.size);
		list.size = this.size;
		// The clone copies the version so that it starts with the same counter value; enumerators
		// still check the version of the list they were created from.
		list.version = this.version;
		return list;
	}

	/// <summary>
	/// Gets the value indicating whether the collection contains the given <see cref='System.Reflection.Assembly'/>.
	/// </summary>
	/// <param name="value">The <see cref='System.Reflection.Assembly'/> to locate.</param>
	/// <returns>
	/// <c>true</c> if the <see cref='System.Reflection.Assembly'/> is contained in the collection; 
	/// otherwise, <c>false</c>.
	/// </returns>
	/// <seealso cref='AssemblyList.IndexOf'/>
	public bool Contains(System.Reflection.Assembly value)
	{
		return this.IndexOf(value) >= 0;
	}

	bool IList.Contains(object value)
	{
		return this.Contains((System.Reflection.Assembly) value);
	}

	/// <summary>
	/// Copies the entire <see cref='AssemblyList'/> to a one-dimensional
	/// <see cref='System.Reflection.Assembly'/> array.
	/// </summary>
	/// <param name="array">
	/// The one-dimensional <see cref='System.Reflection.Assembly'/> array to copy to.
	/// </param>
	public virtual void CopyTo(System.Reflection.Assembly[] array)
	{
		this.ValidateCopyTarget(array, 0);
		System.Array.Copy(this.items, array, this.size);
	}

	/// <summary>
	/// Copies the entire <see cref='AssemblyList'/> to a one-dimensional
	/// <see cref='System.Reflection.Assembly'/> array, starting at the specified index of the target array.
	/// </summary>
	/// <param name="array">The one-dimensional <see cref='System.Reflection.Assembly'/> array to copy to.</param>
	/// <param name="arrayIndex">The index in <paramref name='array'/> where copying begins.</param>
	public virtual void CopyTo(System.Reflection.Assembly[] array, int arrayIndex)
	{
		this.ValidateCopyTarget(array, arrayIndex);
		System.Array.Copy(this.items, 0, array, arrayIndex, this.size);
	}

	/// <summary>
	/// Copies the elements of the <see cref='AssemblyList'/> to an array, starting at the specified index.
	/// </summary>
	void ICollection.CopyTo(System.Array array, int arrayIndex)
	{
		this.ValidateCopyTarget(array, arrayIndex);
		// The target must be an Assembly array or the cast throws; the checks are then repeated by
		// the typed overload.
		this.CopyTo((System.Reflection.Assembly[]) array, arrayIndex);
	}

	/// <summary>
	/// Returns an enumerator that can iterate through the <see cref='AssemblyList'/>.
	/// </summary>
	/// <returns>An <see cref='IAssemblyEnumerator'/> for the entire <see cref='AssemblyList'/>.</returns>
	/// <seealso cref='IAssemblyEnumerator'/>
	public virtual IAssemblyEnumerator GetEnumerator()
	{
		return new AssemblyList.AssemblyListEnumerator(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return (IEnumerator) this.GetEnumerator();
	}

	/// <summary>
	/// Returns the index of a <see cref='System.Reflection.Assembly'/> in 
	/// the <see cref='AssemblyList'/> .
	/// </summary>
	/// <param name="value">The <see cref='System.Reflection.Assembly'/> to locate.</param>
	/// <returns>
	/// The index of the <see cref='System.Reflection.Assembly'/> of <paramref name='value'/> in the 
	/// <see cref='AssemblyList'/>, if found; otherwise, -1.
	/// </returns>
	/// <seealso cref='AssemblyList.Contains'/>
	public virtual int IndexOf(System.Reflection.Assembly value)
	{
		// The search is limited to the first size slots, so cleared spare capacity beyond the end
		// is never matched.
		return System.Array.IndexOf((System.Array) this.items, (object) value, 0, this.size);
	}

	int IList.IndexOf(object value)
	{
		return this.IndexOf((System.Reflection.Assembly) value);
	}

	/// <summary>
	/// Inserts a <see cref='System.Reflection.Assembly'/> into the <see cref='AssemblyList'/> at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index where <paramref name='value'/> should be inserted.</param>
	/// <param name="value">The <see cref='System.Reflection.Assembly'/> to insert.</param>
	/// <seealso cref='AssemblyList.Add'/>
	public virtual void Insert(int index, System.Reflection.Assembly value)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException("index", index, "InvalidArrayIndexArgument");
		// The index may equal size but not exceed it; a gap cannot be left.
		if (index > this.size)
			throw new ArgumentOutOfRangeException("index", index, "ValueCanBeAddedOnlyToEnd");
		if (this.size == this.items.Length)
			this.EnsureCapacity(this.size + 1);
		++this.version;
		// The shift is skipped when appending at the end, so index == size behaves like Add.
		if (index < this.size)
			System.Array.Copy(this.items, index, this.items, index + 1, this.size - index);
		this.items[index] = value;
		++this.size;
	}

	void IList.Insert(int index, object value)
	{
		this.Insert(index, (System.Reflection.Assembly) value);
	}

	/// <summary>
	/// Returns a read-only wrapper for the specified 
	/// <see cref='AssemblyList'/> .
	/// </summary>
	/// <param name="collection">The <see cref='AssemblyList'/> for which to create a read-only wrapper.</param>
	/// <returns>
	/// A read-only <see cref='AssemblyList'/> wrapper around collection.
	/// </returns>
	/// <seealso cref='AssemblyList.IsReadOnly'/>
	/// <seealso cref='AssemblyList.Synchronized'/>
	public static AssemblyList ReadOnly(AssemblyList collection)
	{
		if (collection == null)
			throw new ArgumentNullException("collection");
		return new AssemblyList.ReadOnlyAssemblyList(collection);
	}

	/// <summary>
	/// Removes the first occurrence of a specific <see cref='System.Reflection.Assembly'/> , if collection does not
	/// contain specific <see cref='System.Reflection.Assembly'/> , this method do nothing.
	/// </summary>
	/// <param name="value">The <see cref='System.Reflection.Assembly'/> to remove from the <see cref='AssemblyList'/>.</param>
	/// <seealso cref='AssemblyList.Add'/>
	/// <seealso cref='AssemblyList.Contains'/>
	public virtual void Remove(System.Reflection.Assembly value)
	{
		int index = this.IndexOf(value);
		if (index >= 0)
			this.RemoveAt(index);
	}

	void IList.Remove(object value)
	{
		this.Remove((System.Reflection.Assembly) value);
	}

	/// <summary>
	/// Removes the element at the specified index.
	/// </summary>
	/// <param name="index">The index of the element to remove.</param>
	/// <seealso cref='AssemblyList.Remove'/>
	/// <seealso cref='AssemblyList.Count'/>
	public virtual void RemoveAt(int index)
	{
		this.ValidateIndex(index);
		++this.version;
		// Size is decremented before the comparison, so the shift moves size - index elements that
		// sit after the removed one. For example, removing index 1 from 4 items makes size 3 and
		// moves 2 elements.
		if (index < --this.size)
			System.Array.Copy(this.items, index + 1, this.items, index, this.size - index);
		// The freed tail slot is cleared so the array does not keep a reference to an Assembly
		// that has already been removed.
		this.items[this.size] = null;
	}

	/// <summary>
	/// Removes the specified range of elements from the collection.
	/// </summary>
	/// <param name="index">The zero-based starting index of the range of 
	/// elements to remove.</param>
	/// <param name="count">The number of elements to remove.</param>
	public virtual void RemoveRange(int index, int count)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException("index", index, "InvalidArrayIndexArgument");
		if (count < 0)
			throw new ArgumentOutOfRangeException("count", count, "ArgumentCanNotBeNegative");
		// A zero count is validated before the early return, so an out-of-range index with count 0
		// still throws.
		if (index + count > this.size)
			throw new ArgumentException("InvalidOffLen");
		if (count == 0)
			return;
		++this.version;
		// Size is lowered first, so size - index counts the elements that follow the removed
		// range. For example, removing 2 at index 1 from 6 items leaves size 4 and moves 3
		// elements. The Clear call then nulls the count vacated slots.
		this.size -= count;
		if (index < this.size)
			System.Array.Copy(this.items, index + count, this.items, index, this.size - index);
		System.Array.Clear(this.items, this.size, count);
	}

	/// <summary>
	/// Reverses the contents of the entire <see cref='AssemblyList'/>.
	/// </summary>
	public virtual void Reverse()
	{
		if (this.size <= 1)
			return;
		++this.version;
		System.Array.Reverse((System.Array) this.items, 0, this.size);
	}

	/// <summary>
	/// Reverses the contents of the range in collection from 
	/// <paramref name="index"/> to <paramref name="index"/>+<paramref name="count"/>-1 .
	/// </summary>
	/// <param name="index">The zero-based starting index of the range to inverse.</param>
	/// <param name="count">The number of elements in the range to inverse.</param>
	public virtual void Reverse(int index, int count)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException("index", index, "InvalidArrayIndexArgument");
		if (count < 0)
			throw new ArgumentOutOfRangeException("count", count, "ArgumentCanNotBeNegative");
		if (index + count > this.size)
			throw new ArgumentException("ArrayIndexPlusCountEqualOrLessCollectionSize");
		// Ranges of one element or fewer are left untouched and do not bump the version, so
		// enumerators survive such calls.
		if (count <= 1 || this.size <= 1)
			return;
		++this.version;
		System.Array.Reverse((System.Array) this.items, index, count);
	}

	/// <summary>
	/// Sorts the contents of the entire <see cref='AssemblyList'/>.
	/// </summary>
	public virtual void Sort()
	{
		if (this.size <= 1)
			return;
		++this.version;
		System.Array.Sort((System.Array) this.items, 0, this.size);
	}

	/// <summary>
	/// Sorts the contents of the entire <see cref='AssemblyList'/> using
	/// the specified <see cref='System.Collections.IComparer'/> .
	/// </summary>
	public virtual void Sort(System.Collections.IComparer comparer)
	{
		if (this.size <= 1)
			return;
		++this.version;
		System.Array.Sort((System.Array) this.items, 0, this.size, comparer);
	}

	/// <summary>
	/// Sorts the contents of the range in collection from 
	/// <paramref name="index"/> to <paramref name="index"/>+<paramref name="count"/>-1 
	/// using the specified <see cref='System.Collections.IComparer'/> .
	/// </summary>
	public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException("index", index, "InvalidArrayIndexArgument");
		if (count < 0)
			throw new ArgumentOutOfRangeException("count", count, "ArgumentCanNotBeNegative");
		if (index + count > this.size)
			throw new ArgumentException("ArrayIndexPlusCountEqualOrLessCollectionSize");
		if (count <= 1 || this.size <= 1)
			return;
		++this.version;
		System.Array.Sort((System.Array) this.items, index, count, comparer);
	}

	/// <summary>
	/// Returns a synchronized (thread-safe) wrapper for the 
	/// <see cref='AssemblyList'/> .
	/// </summary>
	/// <param name="collection">The <see cref='AssemblyList'/> to synchronize. </param>
	/// <returns>A synchronized (thread-safe) <see cref='AssemblyList'/> wrapper around the collection.</returns>
	/// <seealso cref='AssemblyList.IsSynchronized'/>
	/// <seealso cref='AssemblyList.ReadOnly'/>
	public static AssemblyList Synchronized(AssemblyList collection)
	{
		if (collection == null)
			throw new ArgumentNullException("collection");
		return new AssemblyList.SynchronizedAssemblyList(collection);
	}

	/// <summary>
	/// Copies the <see cref='AssemblyList'/> elements to a new array.
	/// </summary>
	/// <returns>An array containing <see cref='System.Reflection.Assembly'/> objects.</returns>
	public virtual System.Reflection.Assembly[] ToArray()
	{
		System.Reflection.Assembly[] array = new System.Reflection.Assembly[this.size];
		System.Array.Copy(this.items, array, this.size);
		return array;
	}

	/// <summary>
	/// Sets the capacity to the actual number of elements.
	/// </summary>
	/// <seealso cref='AssemblyList.Capacity'/>
	public virtual void TrimToSize()
	{
		this.Capacity = this.size;
	}

	/// <summary>
	/// Returns a wrapper that rejects duplicate elements.
	/// </summary>
	public static AssemblyList Unique(AssemblyList collection)
	{
		if (collection == null)
			throw new ArgumentNullException("collection");
		// Each element is compared with the first position where its value occurs; a lower index
		// means an earlier copy exists. Index 0 is skipped because nothing can precede it, so
		// empty and single-element lists always pass.
		for (int index = collection.Count - 1; index > 0; --index)
		{
			if (collection.IndexOf(collection[index]) < index)
				throw new ArgumentException("collection", "CollectionCanNotContainDuplicates");
		}
		return new AssemblyList.UniqueAssemblyList(collection);
	}

	private void CheckEnumeratorIndex(int index)
	{
		if (index < 0 || index >= this.size)
			throw new InvalidOperationException("CollectionIndexOutsideRange");
	}

	private void CheckVersion(int expectedVersion)
	{
		if (expectedVersion != this.version)
			throw new InvalidOperationException("EnumeratorCollectionChanged");
	}

	private void ValidateCopyTarget(System.Array array, int arrayIndex)
	{
		if (array == null)
			throw new ArgumentNullException("array");
		if (array.Rank > 1)
			throw new ArgumentException("ArrayMultidimensionalNotSupported", "array");
		if (arrayIndex < 0)
			throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "ArrayIndexArgumentCanNotBeNegative");
		// An arrayIndex equal to the target length throws even when the list is empty, so an empty
		// list cannot be copied into an empty array.
		if (arrayIndex >= array.Length)
			throw new ArgumentException("ArrayIndexArgumentOutsideArrayBounds", "arrayIndex");
		// The remaining room from arrayIndex must hold every element. For example, 3 elements with
		// a target length of 5 require arrayIndex to be at most 2.
		if (this.size > array.Length - arrayIndex)
			throw new ArgumentException("CollectionLargerArray", "array");
	}

	private void EnsureCapacity(int minimum)
	{
		// Growth doubles the array, or starts at 16 when it is empty. If doubling is still short,
		// the exact minimum is used, e.g. 16 slots with 40 needed by AddRange gives 40 rather than
		// 32.
		int newCapacity = this.items.Length == 0 ? 16 : this.items.Length * 2;
		if (newCapacity < minimum)
			newCapacity = minimum;
		this.Capacity = newCapacity;
	}

	private void ValidateIndex(int index)
	{
		if (index < 0)
			throw new ArgumentOutOfRangeException("index", index, "ArrayIndexArgumentCanNotBeNegative");
		if (index >= this.size)
			throw new ArgumentOutOfRangeException("index", index, "ArrayIndexArgumentOutsideArrayBounds");
	}

	/// <summary>
	/// The enumerator captures the list's version when it is created; any later mutation of that
	/// list makes it throw InvalidOperationException.
	/// </summary>
	[Serializable()]
	private sealed class AssemblyListEnumerator : IAssemblyEnumerator, IEnumerator
	{
		private readonly AssemblyList collection;
		private readonly int version;
		private int index;

		internal AssemblyListEnumerator(AssemblyList collection)
		{
			this.collection = collection;
			this.version = collection.version;
			this.index = -1;
		}

		/// <summary>
		/// Gets the current <see cref='System.Reflection.Assembly'/> in the <see cref='AssemblyList'/> .
		/// </summary>
		/// <value>
		/// The current element in the collection.
		/// </value>
		public System.Reflection.Assembly Current
		{
			get
			{
				// The position is checked before the version, so reading before MoveNext or after
				// the end reports an out-of-range error even if the list has changed.
				this.collection.CheckEnumeratorIndex(this.index);
				this.collection.CheckVersion(this.version);
				// The element is read through the indexer, which validates the index a second
				// time.
				return this.collection[this.index];
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return this.Current;
			}
		}

		/// <summary>
		/// Advances the enumerator to the next <see cref='System.Reflection.Assembly'/> of the <see cref='AssemblyList'/>.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the enumerator was successfully advanced to the next element; 
		/// <c>false</c> if the enumerator has passed the end of the collection.
		/// </returns>
		/// <exception cref='InvalidOperationException'>
		/// The collection was modified after the enumerator was created. 
		/// </exception>
		/// <seealso cref='Reset'/>
		public bool MoveNext()
		{
			this.collection.CheckVersion(this.version);
			// The index keeps incrementing past Count on repeated calls; it is reset only by
			// Reset.
			return ++this.index < this.collection.Count;
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		/// <exception cref='InvalidOperationException'>
		/// The collection was modified after the enumerator was created.
		/// </exception>
		/// <seealso cref='MoveNext'/>
		public void Reset()
		{
			this.collection.CheckVersion(this.version);
			this.index = -1;
		}
	}

	/// <summary>
	/// A read-only view over another list. Reads pass through, every mutator throws
	/// NotSupportedException, and changes made to the wrapped list stay visible.
	/// </summary>
	[Serializable()]
	private sealed class ReadOnlyAssemblyList : AssemblyList
	{
		private AssemblyList list;

		internal ReadOnlyAssemblyList(AssemblyList collection)
			: base(default(AssemblyList.ConstructorTag))
		{
			this.list = collection;
		}

		protected override System.Reflection.Assembly[] InnerArray
		{
			get
			{
				return this.list.InnerArray;
			}
		}

		public override int Capacity
		{
			get
			{
				return this.list.Capacity;
			}
			set
			{
				throw new NotSupportedException("CollectionReadOnly");
			}
		}

		public override int Count
		{
			get
			{
				return this.list.Count;
			}
		}

		public override bool IsFixedSize
		{
			get
			{
				return true;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public override bool IsSynchronized
		{
			get
			{
				return this.list.IsSynchronized;
			}
		}

		public override bool IsUnique
		{
			get
			{
				return this.list.IsUnique;
			}
		}

		public override System.Reflection.Assembly this[int index]
		{
			get
			{
				return this.list[index];
			}
			set
			{
				throw new NotSupportedException("CollectionReadOnly");
			}
		}

		public override object SyncRoot
		{
			get
			{
				return this.list.SyncRoot;
			}
		}

		public override int Add(System.Reflection.Assembly value)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void AddRange(AssemblyList collection)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void AddRange(System.Reflection.Assembly[] array)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override int BinarySearch(System.Reflection.Assembly value)
		{
			return this.list.BinarySearch(value);
		}

		public override void Clear()
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override object Clone()
		{
			// The clone wraps a copy of the underlying list, so it stays read-only but no longer
			// reflects later changes to the original.
			return new AssemblyList.ReadOnlyAssemblyList((AssemblyList) this.list.Clone());
		}

		public override void CopyTo(System.Reflection.Assembly[] array)
		{
			this.list.CopyTo(array);
		}

		public override void CopyTo(System.Reflection.Assembly[] array, int arrayIndex)
		{
			this.list.CopyTo(array, arrayIndex);
		}

		public override IAssemblyEnumerator GetEnumerator()
		{
			// The enumerator comes from the wrapped list, so its version checks follow that list.
			return this.list.GetEnumerator();
		}

		public override int IndexOf(System.Reflection.Assembly value)
		{
			return this.list.IndexOf(value);
		}

		public override void Insert(int index, System.Reflection.Assembly value)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void Remove(System.Reflection.Assembly value)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void RemoveAt(int index)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void RemoveRange(int index, int count)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void Reverse()
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void Reverse(int index, int count)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void Sort()
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void Sort(IComparer comparer)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override void Sort(int index, int count, IComparer comparer)
		{
			throw new NotSupportedException("CollectionReadOnly");
		}

		public override System.Reflection.Assembly[] ToArray()
		{
			return this.list.ToArray();
		}

		public override void TrimToSize()
		{
			throw new NotSupportedException("CollectionReadOnly");
		}
	}

	/// <summary>
	/// Every member that touches list state locks on the wrapped list's SyncRoot; boolean flags
	/// other than IsSynchronized are read without the lock.
	/// </summary>
	[Serializable()]
	private sealed class SynchronizedAssemblyList : AssemblyList
	{
		private AssemblyList list;
		private object syncRoot;

		internal SynchronizedAssemblyList(AssemblyList collection)
			: base(default(AssemblyList.ConstructorTag))
		{
			// Sharing the wrapped list's SyncRoot means callers who lock on either object exclude
			// each other.
			this.syncRoot = collection.SyncRoot;
			this.list = collection;
		}

		protected override System.Reflection.Assembly[] InnerArray
		{
			get
			{
				lock (this.syncRoot)
				{
					return this.list.InnerArray;
				}
			}
		}

		public override int Capacity
		{
			get
			{
				lock (this.syncRoot)
				{
					return this.list.Capacity;
				}
			}
			set
			{
				lock (this.syncRoot)
					this.list.Capacity = value;
			}
		}

		public override int Count
		{
			get
			{
				lock (this.syncRoot)
				{
					return this.list.Count;
				}
			}
		}

		public override bool IsFixedSize
		{
			get
			{
				return this.list.IsFixedSize;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return this.list.IsReadOnly;
			}
		}

		public override bool IsSynchronized
		{
			get
			{
				return true;
			}
		}

		public override bool IsUnique
		{
			get
			{
				return this.list.IsUnique;
			}
		}

		public override System.Reflection.Assembly this[int index]
		{
			get
			{
				lock (this.syncRoot)
				{
					return this.list[index];
				}
			}
			set
			{
				lock (this.syncRoot)
					this.list[index] = value;
			}
		}

		public override object SyncRoot
		{
			get
			{
				return this.syncRoot;
			}
		}

		public override int Add(System.Reflection.Assembly value)
		{
			lock (this.syncRoot)
			{
				return this.list.Add(value);
			}
		}

		public override void AddRange(AssemblyList collection)
		{
			lock (this.syncRoot)
				this.list.AddRange(collection);
		}

		public override void AddRange(System.Reflection.Assembly[] array)
		{
			lock (this.syncRoot)
				this.list.AddRange(array);
		}

		public override int BinarySearch(System.Reflection.Assembly value)
		{
			lock (this.syncRoot)
			{
				return this.list.BinarySearch(value);
			}
		}

		public override void Clear()
		{
			lock (this.syncRoot)
				this.list.Clear();
		}

		public override object Clone()
		{
			// The clone gets its own SyncRoot, which is the new underlying copy, so it no longer
			// shares a lock with the original.
			lock (this.syncRoot)
				return new AssemblyList.SynchronizedAssemblyList((AssemblyList) this.list.Clone());
		}

		public override void CopyTo(System.Reflection.Assembly[] array)
		{
			lock (this.syncRoot)
				this.list.CopyTo(array);
		}

		public override void CopyTo(System.Reflection.Assembly[] array, int arrayIndex)
		{
			lock (this.syncRoot)
				this.list.CopyTo(array, arrayIndex);
		}

		public override IAssemblyEnumerator GetEnumerator()
		{
			lock (this.syncRoot)
			{
				// Only creating the enumerator is locked; iterating afterward is not, so callers
				// must lock SyncRoot themselves while enumerating.
				return this.list.GetEnumerator();
			}
		}

		public override int IndexOf(System.Reflection.Assembly value)
		{
			lock (this.syncRoot)
			{
				return this.list.IndexOf(value);
			}
		}

		public override void Insert(int index, System.Reflection.Assembly value)
		{
			lock (this.syncRoot)
				this.list.Insert(index, value);
		}

		public override void Remove(System.Reflection.Assembly value)
		{
			lock (this.syncRoot)
				this.list.Remove(value);
		}

		public override void RemoveAt(int index)
		{
			lock (this.syncRoot)
				this.list.RemoveAt(index);
		}

		public override void RemoveRange(int index, int count)
		{
			lock (this.syncRoot)
				this.list.RemoveRange(index, count);
		}

		public override void Reverse()
		{
			lock (this.syncRoot)
				this.list.Reverse();
		}

		public override void Reverse(int index, int count)
		{
			lock (this.syncRoot)
				this.list.Reverse(index, count);
		}

		public override void Sort()
		{
			lock (this.syncRoot)
				this.list.Sort();
		}

		public override void Sort(IComparer comparer)
		{
			lock (this.syncRoot)
				this.list.Sort(comparer);
		}

		public override void Sort(int index, int count, IComparer comparer)
		{
			lock (this.syncRoot)
				this.list.Sort(index, count, comparer);
		}

		public override System.Reflection.Assembly[] ToArray()
		{
			lock (this.syncRoot)
			{
				return this.list.ToArray();
			}
		}

		public override void TrimToSize()
		{
			lock (this.syncRoot)
				this.list.TrimToSize();
		}
	}

	/// <summary>
	/// This wrapper enforces uniqueness; Unique checks the existing contents for duplicates before
	/// wrapping.
	/// </summary>
	[Serializable()]
	private sealed class UniqueAssemblyList : AssemblyList
	{
		private AssemblyList list;

		internal UniqueAssemblyList(AssemblyList collection)
			: base(default(AssemblyList.ConstructorTag))
		{
			this.list = collection;
		}

		protected override System.Reflection.Assembly[] InnerArray
		{
			get
			{
				return this.list.InnerArray;
			}
		}

		public override int Capacity
		{
			get
			{
				return this.list.Capacity;
			}
			set
			{
				this.list.Capacity = value;
			}
		}

		public override int Count
		{
			get
			{
				return this.list.Count;
			}
		}

		public override bool IsFixedSize
		{
			get
			{
				return this.list.IsFixedSize;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return this.list.IsReadOnly;
			}
		}

		public override bool IsSynchronized
		{
			get
			{
				return this.list.IsSynchronized;
			}
		}

		public override bool IsUnique
		{
			// This wrapper reports uniqueness but passes IsFixedSize through, so adding and
			// removing still work; only duplicate values are refused.
			get
			{
				return true;
			}
		}

		public override System.Reflection.Assembly this[int index]
		{
			get
			{
				return this.list[index];
			}
			set
			{
				// The uniqueness check runs before the write, so a rejected assignment leaves the
				// wrapped list untouched.
				this.EnsureUniqueAt(index, value);
				this.list[index] = value;
			}
		}

		public override object SyncRoot
		{
			get
			{
				return this.list.SyncRoot;
			}
		}

		public override int Add(System.Reflection.Assembly value)
		{
			this.EnsureNotPresent(value);
			return this.list.Add(value);
		}

		public override void AddRange(AssemblyList collection)
		{
			// Every incoming element is checked against the current contents before anything is
			// appended, so a rejected element leaves the list unchanged; duplicates within the
			// incoming collection itself are not compared against each other.
			foreach (System.Reflection.Assembly assembly in collection)
				this.EnsureNotPresent(assembly);
			this.list.AddRange(collection);
		}

		public override void AddRange(System.Reflection.Assembly[] array)
		{
			foreach (System.Reflection.Assembly assembly in array)
				this.EnsureNotPresent(assembly);
			this.list.AddRange(array);
		}

		public override int BinarySearch(System.Reflection.Assembly value)
		{
			return this.list.BinarySearch(value);
		}

		public override void Clear()
		{
			this.list.Clear();
		}

		public override object Clone()
		{
			// The clone wraps a copy of the list, and the copy is not rechecked for duplicates.
			return new AssemblyList.UniqueAssemblyList((AssemblyList) this.list.Clone());
		}

		public override void CopyTo(System.Reflection.Assembly[] array)
		{
			this.list.CopyTo(array);
		}

		public override void CopyTo(System.Reflection.Assembly[] array, int arrayIndex)
		{
			this.list.CopyTo(array, arrayIndex);
		}

		public override IAssemblyEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		public override int IndexOf(System.Reflection.Assembly value)
		{
			return this.list.IndexOf(value);
		}

		public override void Insert(int index, System.Reflection.Assembly value)
		{
			this.EnsureNotPresent(value);
			this.list.Insert(index, value);
		}

		public override void Remove(System.Reflection.Assembly value)
		{
			this.list.Remove(value);
		}

		public override void RemoveAt(int index)
		{
			this.list.RemoveAt(index);
		}

		public override void RemoveRange(int index, int count)
		{
			this.list.RemoveRange(index, count);
		}

		public override void Reverse()
		{
			this.list.Reverse();
		}

		public override void Reverse(int index, int count)
		{
			this.list.Reverse(index, count);
		}

		public override void Sort()
		{
			this.list.Sort();
		}

		public override void Sort(IComparer comparer)
		{
			this.list.Sort(comparer);
		}

		public override void Sort(int index, int count, IComparer comparer)
		{
			this.list.Sort(index, count, comparer);
		}

		public override System.Reflection.Assembly[] ToArray()
		{
			return this.list.ToArray();
		}

		public override void TrimToSize()
		{
			this.list.TrimToSize();
		}

		/// <summary>
		/// IndexOf goes through the wrapped list, so the check sees changes made directly to that
		/// list as well as those made through this wrapper.
		/// </summary>
		private void EnsureNotPresent(System.Reflection.Assembly value)
		{
			if (this.IndexOf(value) >= 0)
				throw new NotSupportedException("CollectionIsUnique");
		}

		/// <summary>
		/// Assigning a value already stored at the same index is allowed; only a copy at some other
		/// position is rejected.
		/// </summary>
		private void EnsureUniqueAt(int index, System.Reflection.Assembly value)
		{
			int existingIndex = this.IndexOf(value);
			if (existingIndex >= 0 && existingIndex != index)
				throw new NotSupportedException("CollectionIsUnique");
		}
	}
}
