/*
 * Assembly collection contract with typed copying and a typed enumerator.
 */
using System.Reflection;

internal interface IAssemblyCollection
{
	int Count { get; }
	bool IsSynchronized { get; }
	object SyncRoot { get; }

	void CopyTo(Assembly[] array, int arrayIndex);
	IAssemblyEnumerator GetEnumerator();
}
