using System;
using System.Collections;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Represents a strongly typed collection of <see cref="CodeSmith.Studio.Variable"/> objects.
	/// </summary>
	[Serializable]
	public partial class VariableCollection : IVariableList, IVariableCollection, IList, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// Backing store. Slots from 0 to _count - 1 hold the elements in order, and slots from
		/// _count onward are kept null.
		/// </summary>
		private Variable[] _array;
		private int _count;
		/// <summary>
		/// Every mutating member increments this. Enumerators compare it against the value they
		/// captured to detect changes made during iteration, so it is not serialized.
		/// </summary>
		[NonSerialized]
		private int _version;

		/// <summary>
		/// Marks the constructor that only the wrapper classes use.
		/// </summary>
		private struct ConstructorTag
		{
		}

		/// <summary>
		/// Builds an instance with no array and a count of zero. Only the wrapper classes use it;
		/// they override every member that would touch _array, so the base storage is never read.
		/// </summary>
		private VariableCollection(ConstructorTag tag)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeSmith.Studio.VariableCollection"/> class.
		/// </summary>
		public VariableCollection()
		{
			// The default starting capacity is 16 slots.
			_array = new Variable[16];
		}
 
		/// <summary>
		/// Initializes a new instance of the <see cref="CodeSmith.Studio.VariableCollection"/> class.
		/// </summary>
		public VariableCollection(int capacity)
		{
			if (capacity < 0)
				throw new ArgumentOutOfRangeException("capacity", capacity, "Collection capacity cannot be less than zero.");

			_array = new Variable[capacity];
		}
 
		/// <summary>
		/// Initializes a new instance of the <see cref="CodeSmith.Studio.VariableCollection"/> class.
		/// </summary>
		public VariableCollection(VariableCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// Presizes to the source's count, so the following AddRange does not reallocate.
			_array = new Variable[collection.Count];
			AddRange(collection);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeSmith.Studio.VariableCollection"/> class.
		/// </summary>
		public VariableCollection(Variable[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");

			_array = new Variable[array.Length];
			AddRange(array);
		}

		/// <summary>
		/// Gets the inner array.
		/// </summary>
		protected virtual Variable[] InnerArray
		{
			get { return _array; }
		}

		/// <summary>
		/// Gets or sets the capacity.
		/// </summary>
		/// <value>The capacity.</value>
		/// <remarks>
		/// <para>
		/// Setting <b>Capacity</b> resizes the internal array.
		/// </para>
		/// </remarks>
		public virtual int Capacity
		{
			get
			{
				return _array.Length;
			}
			set
			{
				// Set the new capacity if the current value is different
				if (value != _array.Length)
				{
					if (value < _count)
						throw new ArgumentOutOfRangeException("value", value, "Capacity cannot be set to a value less than Count.");

					// A requested capacity of zero is only reachable when _count is 0. It
					// allocates 16 slots rather than an empty array, so TrimToSize on an empty
					// collection leaves Capacity at 16.
					if (value == 0)
						_array = new Variable[16];
					else
					{
						// Create the new array, copy any existing items, and update the Length
						Variable[] array = new Variable[value];
						// Only the first _count slots hold elements, so only they are copied. The
						// new length is at least _count because of the check above.
						System.Array.Copy(_array, array, _count);
						_array = array;
					}
				}
			}
		}

		/// <summary>
		/// Gets the number of <see cref="CodeSmith.Studio.Variable"/> objects contained
		/// in the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public virtual int Count
		{
			get { return _count; }
		}

		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		/// <value><c>true</c> if the collection has a fixed size; otherwise, <c>false</c>.</value>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CodeSmith.Studio.VariableCollection"/> is read-only.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="CodeSmith.Studio.VariableCollection"/> is synchronized
		/// (thread-safe).
		/// </summary>
		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance contains unique values.
		/// </summary>
		public virtual bool IsUnique
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value of the <see cref="Variable"/> with the specified key.
		/// </summary>
		public Variable this[string key]
		{
			get { return GetByKey(key); }
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="CodeSmith.Studio.Variable"/> with the specified index.
		/// </summary>
		public virtual Variable this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);

				// Bumped even when an element is replaced without changing Count, so a live
				// enumerator still fails on its next step.
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (Variable)value; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public virtual object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// Adds a <see cref="CodeSmith.Studio.Variable"/> to the end of the <b>VariableCollection</b>.
		/// </summary>
		public virtual int Add(Variable value)
		{
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add(object value)
		{
			return Add((Variable)value);
		}

		/// <summary>
		/// Adds the elements of another collection to the end of the <b>VariableCollection</b>.
		/// </summary>
		public virtual void AddRange(VariableCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// An empty range returns before _version changes, so open enumerators stay valid.
			if (collection.Count == 0)
				return;

			// Capacity is grown in one step before the copy, so a large range triggers at most one
			// reallocation.
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);

			++_version;
			// Reads the source's InnerArray, so for a wrapper the copy comes from the wrapped
			// list's storage. Only the first collection.Count slots are copied.
			System.Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		/// <summary>
		/// Adds the elements of a <see cref="CodeSmith.Studio.Variable"/> array to the end of the <b>VariableCollection</b>.
		/// </summary>
		public virtual void AddRange(Variable[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");

			if (array.Length == 0)
				return;

			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);

			++_version;
			System.Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Searches the entire sorted <b>VariableCollection</b> for an element using the default comparer and returns the zero-based
		/// index of the element.
		/// </summary>
		public virtual int BinarySearch(Variable value)
		{
			// The result follows Array.BinarySearch: the index when found, otherwise the bitwise
			// complement of the insertion point. It is only meaningful if the first _count
			// elements are sorted by the same default comparer.
			return System.Array.BinarySearch(_array, 0, _count, value);
		}

		/// <summary>
		/// Removes all elements from the <b>VariableCollection</b>.
		/// </summary>
		public virtual void Clear()
		{
			if (_count == 0)
				return;

			++_version;
			System.Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public virtual object Clone()
		{
			VariableCollection clone = new VariableCollection(_count);
			// The clone gets exactly _count slots and a copy of the element references; the
			// Variable objects themselves are shared.
			System.Array.Copy(_array, 0, clone._array, 0, _count);
			clone._count = _count;
			// Copies the version as well, although enumerators only compare against the collection
			// they were created from.
			clone._version = _version;
			return clone;
		}

		/// <summary>
		/// Determines whether a element is in the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public bool Contains(Variable value)
		{
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains((Variable)value);
		}

		/// <summary>
		/// Determines whether a element is in the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public bool ContainsKey(string key)
		{
			return IndexOfKey(key) >= 0;
		}

		/// <summary>
		/// Copies the entire <b>VariableCollection</b> to a one-dimensional <see cref="CodeSmith.Studio.Variable"/> array.
		/// </summary>
		public virtual void CopyTo(Variable[] array)
		{
			ValidateCopyToArguments(array, 0);
			System.Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire <b>VariableCollection</b> to a one-dimensional
		/// <see cref="CodeSmith.Studio.Variable"/> array, starting at the specified index of the target array.
		/// </summary>
		public virtual void CopyTo(Variable[] array, int arrayIndex)
		{
			ValidateCopyToArguments(array, arrayIndex);
			System.Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			ValidateCopyToArguments(array, arrayIndex);
			// The cast throws InvalidCastException when the target array is not a Variable array,
			// after the shape checks above have passed.
			CopyTo((Variable[])array, arrayIndex);
		}

		/// <summary>
		/// Gets the by key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		public virtual Variable GetByKey(string key)
		{
			// Returns null when no Name matches rather than throwing; the string indexer behaves
			// the same way.
			int index = IndexOfKey(key);
			if (index >= 0)
				return _array[index];
			else
				return null;
		}

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns></returns>
		public virtual IVariableEnumerator GetEnumerator()
		{
			return new VariableCollectionEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		/// <summary>
		/// Searches for the <see cref="CodeSmith.Studio.Variable"/> and returns the zero-based index of
		/// the first occurrence within the <b>VariableCollection</b>.
		/// </summary>
		public virtual int IndexOf(Variable value)
		{
			return System.Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf((Variable)value);
		}

		/// <summary>
		/// Searches for the <see cref="CodeSmith.Studio.Variable"/> and returns the zero-based index of
		/// the first occurrence within the <b>VariableCollection</b>.
		/// </summary>
		public virtual int IndexOfKey(string key)
		{
			for (int i = 0; i < _count; i++)
			{
				// Null entries are skipped, so a null slot never matches a key, not even a null
				// key. The first element with a matching Name wins, and later ones with the same
				// Name are never returned by name.
				if (_array[i] != null && _array[i].Name == key)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Inserts a <see cref="CodeSmith.Studio.Variable"/> into the <b>VariableCollection</b> at the specified index.
		/// </summary>
		public virtual void Insert(int index, Variable value)
		{
			// Unlike the indexer, index may equal Count here, which appends.
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Index cannot be less than zero.");

			if (index > _count)
				throw new ArgumentOutOfRangeException("index", index, "Index cannot be greater than Count.");

			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;

			// When inserting at the end (index == _count) there is nothing to shift. Otherwise the
			// tail moves right by one, and Array.Copy handles the overlapping range.
			if (index < _count)
				System.Array.Copy(_array, index, _array, index + 1, _count - index);

			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (Variable)value);
		}

		/// <summary>
		/// Returns a read-only wrapper for the specified <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public static VariableCollection ReadOnly(VariableCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			return new ReadOnlyVariableCollection(collection);
		}

		/// <summary>
		/// Removes the first occurrence of a specific <see cref="CodeSmith.Studio.Variable"/> from the <b>VariableCollection</b>.
		/// </summary>
		public virtual void Remove(Variable value)
		{
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			Remove((Variable)value);
		}

		/// <summary>
		/// Removes the <see cref="CodeSmith.Studio.Variable"/> at the specified index of the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);

			++_version;
			// The decrement happens before the comparison, so _count already holds the new length
			// here; the shift moves the _count - index elements that followed the removed slot.
			// Example: removing index 1 of 4 copies 2 elements left.
			if (index < --_count)
				System.Array.Copy(_array, index + 1, _array, index, _count - index);

			// Clears the now-unused last slot so the array stops referencing the removed element;
			// slots at or beyond _count are kept null.
			_array[_count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the <b>VariableCollection</b>.
		/// </summary>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Index cannot be less than zero.");

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Count cannot be less than zero.");

			if (index + count > _count)
				throw new ArgumentException("Index and Count do not denote a valid range of elements.");

			if (count == 0)
				return;

			++_version;
			// Count is lowered first, so _count - index below is the number of trailing elements
			// to move down. Example: 10 items, RemoveRange(2, 3) leaves 7 and moves 5 elements
			// from index 5 to index 2.
			_count -= count;
			if (index < _count)
				System.Array.Copy(_array, index + count, _array, index, _count - index);

			// Nulls the count slots that the shift vacated at the end, keeping every slot at or
			// beyond _count null.
			System.Array.Clear(_array, _count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire <b>VariableCollection</b>.
		/// </summary>
		public virtual void Reverse()
		{
			if (_count <= 1)
				return;

			++_version;
			System.Array.Reverse(_array, 0, _count);
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Index cannot be less than zero.");

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Count cannot be less than zero.");

			if (index + count > _count)
				throw new ArgumentException("Index and Count do not denote a valid range of elements.");

			// Ranges of zero or one element are no-ops and leave _version unchanged.
			if (count <= 1 || _count <= 1)
				return;

			++_version;
			System.Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Sorts the entire <b>VariableCollection</b>.
		/// </summary>
		public virtual void Sort()
		{
			if (_count <= 1)
				return;

			++_version;
			System.Array.Sort(_array, 0, _count);
		}

		/// <summary>
		/// Sorts the entire <b>VariableCollection</b> using the specified comparer.
		/// </summary>
		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;

			++_version;
			System.Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>
		/// Sorts the specified range using a particular comparer.
		/// </summary>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Index cannot be less than zero.");

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Count cannot be less than zero.");

			if (index + count > _count)
				throw new ArgumentException("Index and Count do not denote a valid range of elements.");

			// Same rule as Reverse: a trivial range does not count as a change.
			if (count <= 1 || _count <= 1)
				return;

			++_version;
			System.Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// Returns a thread-safe <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public static VariableCollection Synchronized(VariableCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			return new SynchronizedVariableCollection(collection);
		}

		/// <summary>
		/// Gets an array of <see cref="CodeSmith.Studio.Variable"/> objects
		/// containing the elements of the <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public virtual Variable[] ToArray()
		{
			Variable[] array = new Variable[_count];
			System.Array.Copy(_array, array, _count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the <b>VariableCollection</b>.
		/// </summary>
		public virtual void TrimToSize()
		{
			Capacity = _count;
		}

		/// <summary>
		/// Returns a unique wrapper for the specified <see cref="CodeSmith.Studio.VariableCollection"/>.
		/// </summary>
		public static VariableCollection Unique(VariableCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// Walks backward and compares each element's first index with its own position. Any
			// earlier equal element means a duplicate, and the wrapper is refused. Index 0 cannot
			// be a duplicate of an earlier element, so the loop stops at 1.
			for (int i = collection.Count - 1; i > 0; i--)
				if (collection.IndexOf(collection[i]) < i)
					throw new ArgumentException("Cannot create a unique VariableCollection when duplicate entries are present.", "collection");

			return new UniqueVariableCollection(collection);
		}

		/// <summary>
		/// Current is invalid before the first MoveNext and after MoveNext returns false; both
		/// states land outside 0..Count-1 here.
		/// </summary>
		private void ValidateEnumeratorIndex(int index)
		{
			if (index < 0 || index >= _count)
				throw new InvalidOperationException("Index was out of bounds of the array.");
		}

		/// <summary>
		/// Any mutation after the enumerator was created makes this throw, even a no-op write
		/// through the indexer.
		/// </summary>
		private void ValidateForCollectionChanged(int version)
		{
			if (version != _version)
				throw new InvalidOperationException("This spot was not reached through intended use.  The VariableCollection has been changed in the context of IVariableEnumerator and is no longer synchronized with it.");
		}

		private void ValidateCopyToArguments(Array array, int arrayIndex)
		{
			if (array == null)
				throw new ArgumentNullException("array");

			if (array.Rank > 1)
				throw new ArgumentException("CopyTo operation only works on one-dimensional arrays.", "array");

			if (arrayIndex < 0)
				throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Array index cannot be less than zero.");

			// This also rejects arrayIndex == array.Length when the collection is empty, so a
			// target array of length zero always fails this check.
			if (arrayIndex >= array.Length)
				throw new ArgumentException("Array index must be a valid index within the destination array.", "arrayIndex");

			// Checks that the elements fit after arrayIndex. Example: 5 elements, an array of 10
			// and index 6 leave room for only 4, so this throws.
			if (_count > array.Length - arrayIndex)
				throw new ArgumentException("The number of elements in this VariableCollection added to the array index is greater than the actual length of the array.", "array");
		}

		private void EnsureCapacity(int min)
		{
			// Doubles the current length, or starts at 16 from an empty array, and falls back to
			// min when doubling is not enough. Example: length 16 and min 40 gives 40, while min
			// 20 gives 32.
			int capacity = (_array.Length == 0) ? 16 : _array.Length * 2;

			if (capacity < min)
				capacity = min;

			// Goes through the Capacity setter, so the same Count check and copy rules apply to
			// growth.
			Capacity = capacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Index cannot be less than zero.");

			if (index >= _count)
				throw new ArgumentOutOfRangeException("index", index, "Index must be less than Count.");
		}

		/// <summary>
		/// Snapshot-free enumerator: it reads live through the collection and relies on the version
		/// check to detect changes.
		/// </summary>
		[Serializable]
		private sealed class VariableCollectionEnumerator : IVariableEnumerator, IEnumerator
		{
			private readonly VariableCollection _collection;
			private readonly int _version;
			private int _index;

			internal VariableCollectionEnumerator(VariableCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				// Starts before the first element, so the first MoveNext moves to index 0.
				_index = -1;
			}

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <value>The current element in the collection.</value>
			public Variable Current
			{
				get
				{
					// The index is checked before the version, so an out-of-range position reports
					// that error even if the list has also changed.
					_collection.ValidateEnumeratorIndex(_index);
					_collection.ValidateForCollectionChanged(_version);
					return _collection[_index];
				}
			}

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <value>The current element in the collection.</value>
			object IEnumerator.Current
			{
				get { return Current; }
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			public bool MoveNext()
			{
				_collection.ValidateForCollectionChanged(_version);
				// The index still advances on the final call, so after the end Current throws from
				// the index check.
				return (++_index < _collection.Count);
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				_collection.ValidateForCollectionChanged(_version);
				_index = -1;
			}
		}

		/// <summary>
		/// A view over another collection, not a copy. Changes made to the wrapped list show
		/// through, while every mutating member here throws NotSupportedException.
		/// </summary>
		[Serializable]
		private sealed class ReadOnlyVariableCollection : VariableCollection
		{
			private VariableCollection _collection;

			internal ReadOnlyVariableCollection(VariableCollection collection) : base(default(ConstructorTag))
			{
				_collection = collection;
			} 

			protected override Variable[] InnerArray
			{
				get { return _collection.InnerArray; }
			}

			public override int Capacity
			{
				get { return _collection.Capacity; } 
				set { throw new NotSupportedException("The VariableCollection is read-only."); }
			}

			public override int Count
			{
				get { return _collection.Count; }
			}

			public override bool IsFixedSize
			{
				get { return true; }
			} 

			public override bool IsReadOnly
			{
				get { return true; }
			} 

			public override bool IsSynchronized
			{
				get { return _collection.IsSynchronized; }
			} 

			public override bool IsUnique
			{
				get { return _collection.IsUnique; }
			} 

			public override Variable this[int index]
			{
				get { return _collection[index]; }
				set { throw new NotSupportedException("The VariableCollection is read-only."); }
			} 

			public override object SyncRoot
			{
				get { return _collection.SyncRoot; }
			}

			public override int Add(Variable value)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void AddRange(VariableCollection collection)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void AddRange(Variable[] array)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override int BinarySearch(Variable value)
			{
				return _collection.BinarySearch(value);
			}

			public override void Clear()
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override object Clone()
			{
				// Clones the underlying list and wraps the clone, so the result is again read-only
				// and independent of the original.
				return new ReadOnlyVariableCollection((VariableCollection)_collection.Clone());
			}

			public override void CopyTo(Variable[] array)
			{
				_collection.CopyTo(array);
			}

			public override void CopyTo(Variable[] array, int arrayIndex)
			{
				_collection.CopyTo(array, arrayIndex);
			}

			public override Variable GetByKey(string key)
			{
				return _collection.GetByKey(key);
			}

			public override IVariableEnumerator GetEnumerator()
			{
				// Returns the wrapped list's own enumerator, so the version it checks belongs to
				// that list.
				return _collection.GetEnumerator();
			}

			public override int IndexOf(Variable value)
			{
				return _collection.IndexOf(value);
			}

			public override int IndexOfKey(string key)
			{
				return _collection.IndexOfKey(key);
			}

			public override void Insert(int index, Variable value)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void Remove(Variable value)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void RemoveRange(int index, int count)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void Reverse()
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void Reverse(int index, int count)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void Sort()
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void Sort(IComparer comparer)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override void Sort(int index, int count, IComparer comparer)
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}

			public override Variable[] ToArray()
			{
				return _collection.ToArray();
			}

			public override void TrimToSize()
			{
				throw new NotSupportedException("The VariableCollection is read-only.");
			}
		}

		/// <summary>
		/// Every member that touches the list takes a lock on the wrapped list's SyncRoot, so this
		/// wrapper and direct users who lock that same root exclude each other.
		/// </summary>
		[Serializable]
		private sealed class SynchronizedVariableCollection : VariableCollection
		{
			private object _root;
			private VariableCollection _collection;

			internal SynchronizedVariableCollection(VariableCollection collection) : base(default(ConstructorTag))
			{
				// The root is captured once here. Wrapping an already synchronized list reuses
				// that list's root, so nested wrappers share one lock.
				_root = collection.SyncRoot;
				_collection = collection;
			}

			protected override Variable[] InnerArray
			{
				get
				{
					lock (_root)
					{
						// Returns the live array under the lock. The caller reads it after the
						// lock is released, and it may be swapped out by a later growth.
						return _collection.InnerArray;
					}
				}
			}

			public override int Capacity
			{
				get
				{
					lock (_root)
					{
						return _collection.Capacity;
					}
				}
				set
				{
					lock (_root)
					{
						_collection.Capacity = value;
					}
				}
			}

			public override int Count
			{
				get
				{
					lock (_root)
					{
						return _collection.Count;
					}
				}
			}

			public override bool IsFixedSize
			{
				// These flags are returned without the lock.
				get { return _collection.IsFixedSize; }
			}

			public override bool IsReadOnly
			{
				get { return _collection.IsReadOnly; }
			}

			public override bool IsSynchronized
			{
				get { return true; }
			}

			public override bool IsUnique
			{
				get { return _collection.IsUnique; }
			}

			public override Variable this[int index]
			{
				get
				{
					lock (_root)
					{
						return _collection[index];
					}
				}
				set
				{
					lock (_root)
					{
						_collection[index] = value;
					}
				}
			}

			public override object SyncRoot
			{
				get { return _root; }
			}

			public override int Add(Variable value)
			{
				lock (_root)
				{
					return _collection.Add(value);
				}
			}

			public override void AddRange(VariableCollection collection)
			{
				lock (_root)
				{
					_collection.AddRange(collection);
				}
			}

			public override void AddRange(Variable[] array)
			{
				lock (_root)
				{
					_collection.AddRange(array);
				}
			}

			public override int BinarySearch(Variable value)
			{
				lock (_root)
				{
					return _collection.BinarySearch(value);
				}
			}

			public override void Clear()
			{
				lock (_root)
				{
					_collection.Clear();
				}
			}

			public override object Clone()
			{
				lock (_root)
				{
					return new SynchronizedVariableCollection((VariableCollection)_collection.Clone());
				}
			}

			public override void CopyTo(Variable[] array)
			{
				lock (_root)
				{
					_collection.CopyTo(array);
				}
			}

			public override void CopyTo(Variable[] array, int arrayIndex)
			{
				lock (_root)
				{
					_collection.CopyTo(array, arrayIndex);
				}
			}

			public override Variable GetByKey(string key)
			{
				lock (_root)
				{
					return _collection.GetByKey(key);
				}
			}

			public override IVariableEnumerator GetEnumerator()
			{
				lock (_root)
				{
					// Only creation is locked. Iterating afterward is not, so callers enumerating
					// across threads must lock SyncRoot themselves.
					return _collection.GetEnumerator();
				}
			}

			public override int IndexOf(Variable value)
			{
				lock (_root)
				{
					return _collection.IndexOf(value);
				}
			}

			public override int IndexOfKey(string key)
			{
				lock (_root)
				{
					return _collection.IndexOfKey(key);
				}
			}

			public override void Insert(int index, Variable value)
			{
				lock (_root)
				{
					_collection.Insert(index, value);
				}
			}

			public override void Remove(Variable value)
			{
				lock (_root)
				{
					_collection.Remove(value);
				}
			}

			public override void RemoveAt(int index)
			{
				lock (_root)
				{
					_collection.RemoveAt(index);
				}
			}

			public override void RemoveRange(int index, int count)
			{
				lock (_root)
				{
					_collection.RemoveRange(index, count);
				}
			}

			public override void Reverse()
			{
				lock (_root)
				{
					_collection.Reverse();
				}
			}

			public override void Reverse(int index, int count)
			{
				lock (_root)
				{
					_collection.Reverse(index, count);
				}
			}

			public override void Sort()
			{
				lock (_root)
				{
					_collection.Sort();
				}
			}

			public override void Sort(IComparer comparer)
			{
				lock (_root)
				{
					_collection.Sort(comparer);
				}
			}

			public override void Sort(int index, int count, IComparer comparer)
			{
				lock (_root)
				{
					_collection.Sort(index, count, comparer);
				}
			}

			public override Variable[] ToArray()
			{
				lock (_root)
				{
					return _collection.ToArray();
				}
			}

			public override void TrimToSize()
			{
				lock (_root)
				{
					_collection.TrimToSize();
				}
			}
		}

		/// <summary>
		/// A view that refuses to hold two elements that are equal under IndexOf. Checks run
		/// against the wrapped list, so the rule holds only for changes made through this wrapper.
		/// </summary>
		[Serializable]
		private sealed class UniqueVariableCollection : VariableCollection
		{
			private VariableCollection _collection;

			internal UniqueVariableCollection(VariableCollection collection) : base(default(ConstructorTag))
			{
				_collection = collection;
			} 

			protected override Variable[] InnerArray
			{
				get { return _collection.InnerArray; }
			}

			public override int Capacity
			{
				get { return _collection.Capacity; } 
				set { _collection.Capacity = value; }
			}

			public override int Count
			{
				get { return _collection.Count; }
			}

			public override bool IsFixedSize
			{
				get { return _collection.IsFixedSize; }
			} 

			public override bool IsReadOnly
			{
				get { return _collection.IsReadOnly; }
			} 

			public override bool IsSynchronized
			{
				get { return _collection.IsSynchronized; }
			} 

			public override bool IsUnique
			{
				get { return true; }
			} 

			public override Variable this[int index]
			{
				get { return _collection[index]; }
				set
				{
					// Writing a value that is already at the same index is allowed; only a match
					// at a different position is rejected.
					ValidateUniqueValue(index, value);
					_collection[index] = value;
				}
			} 

			public override object SyncRoot
			{
				get { return _collection.SyncRoot; }
			}

			public override int Add(Variable value)
			{
				ValidateUniqueValue(value);
				return _collection.Add(value);
			}

			public override void AddRange(VariableCollection collection)
			{
				// Each new element is checked against the current contents only, not against the
				// others in the same batch; equal items inside the incoming range are not detected
				// here.
				foreach (Variable item in collection)
					ValidateUniqueValue(item);

				_collection.AddRange(collection);
			}

			public override void AddRange(Variable[] array)
			{
				foreach (Variable item in array)
					ValidateUniqueValue(item);

				_collection.AddRange(array);
			}

			public override int BinarySearch(Variable value)
			{
				return _collection.BinarySearch(value);
			}

			public override void Clear()
			{
				_collection.Clear();
			}

			public override object Clone()
			{
				// The clone is wrapped again, so uniqueness checks continue to apply to the copy.
				return new UniqueVariableCollection((VariableCollection)_collection.Clone());
			}

			public override void CopyTo(Variable[] array)
			{
				_collection.CopyTo(array);
			}

			public override void CopyTo(Variable[] array, int arrayIndex)
			{
				_collection.CopyTo(array, arrayIndex);
			}

			public override Variable GetByKey(string key)
			{
				return _collection.GetByKey(key);
			}

			public override IVariableEnumerator GetEnumerator()
			{
				return _collection.GetEnumerator();
			}

			public override int IndexOf(Variable value)
			{
				return _collection.IndexOf(value);
			}

			public override int IndexOfKey(string key)
			{
				return _collection.IndexOfKey(key);
			}

			public override void Insert(int index, Variable value)
			{
				ValidateUniqueValue(value);
				_collection.Insert(index, value);
			}

			public override void Remove(Variable value)
			{
				_collection.Remove(value);
			}

			public override void RemoveAt(int index)
			{
				_collection.RemoveAt(index);
			}

			public override void RemoveRange(int index, int count)
			{
				_collection.RemoveRange(index, count);
			}

			public override void Reverse()
			{
				_collection.Reverse();
			}

			public override void Reverse(int index, int count)
			{
				_collection.Reverse(index, count);
			}

			public override void Sort()
			{
				_collection.Sort();
			}

			public override void Sort(IComparer comparer)
			{
				_collection.Sort(comparer);
			}

			public override void Sort(int index, int count, IComparer comparer)
			{
				_collection.Sort(index, count, comparer);
			}

			public override Variable[] ToArray()
			{
				return _collection.ToArray();
			}

			public override void TrimToSize()
			{
				_collection.TrimToSize();
			}

			private void ValidateUniqueValue(Variable value)
			{
				// Uses IndexOf, so equality is whatever Array.IndexOf uses for Variable.
				if (IndexOf(value) >= 0)
					throw new NotSupportedException("Unique VariableCollection already contains a element of this value.");
			}

			private void ValidateUniqueValue(int index, Variable value)
			{
				int existingIndex = IndexOf(value);
				if (existingIndex >= 0 && existingIndex != index)
					throw new NotSupportedException("Unique VariableCollection already contains a element of this value.");
			}
		}
	}
}
