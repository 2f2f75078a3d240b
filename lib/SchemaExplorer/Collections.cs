/*
 * Typed list classes for schema objects, all built on one generic base, plus a comparer that
 * orders objects by a property named at run time. The base adds an overload so that such a
 * comparer can be passed straight to Sort.
 */
using System.Collections;
using System.Collections.Generic;

namespace SchemaExplorer
{
	/// <summary>
	/// Base of the typed collections: a list with a copy constructor and a Sort that takes a
	/// non-generic comparer such as PropertyComparer.
	/// </summary>
	public class SchemaCollection<T> : List<T>
	{
		public SchemaCollection()
		{
		}

		/// <summary>
		/// Copies the elements into a new list in the same order; later adds or removals on either
		/// list don't affect the other.
		/// </summary>
		public SchemaCollection(IEnumerable<T> value) : base(value)
		{
		}

		/// <summary>
		/// Adapts the non-generic comparer to a Comparison&lt;T&gt;, which List&lt;T&gt;.Sort
		/// accepts. For example, Sort(new PropertyComparer("Name")) orders the list by each
		/// element's Name.
		/// </summary>
		public void Sort(IComparer comparer)
		{
			Sort((x, y) => comparer.Compare(x, y));
		}
	}

	public class DataSourceCollection : SchemaCollection<DataSource>
	{
	}

	public class TableSchemaCollection : SchemaCollection<TableSchema>
	{
		public TableSchemaCollection()
		{
		}

		public TableSchemaCollection(TableSchemaCollection value) : base(value)
		{
		}
	}

	public class ColumnSchemaCollection : SchemaCollection<ColumnSchema>
	{
		public ColumnSchemaCollection()
		{
		}

		public ColumnSchemaCollection(ColumnSchemaCollection value) : base(value)
		{
		}
	}

	public class ViewSchemaCollection : SchemaCollection<ViewSchema>
	{
		public ViewSchemaCollection()
		{
		}

		public ViewSchemaCollection(ViewSchemaCollection value) : base(value)
		{
		}
	}

	public class ViewColumnSchemaCollection : SchemaCollection<ViewColumnSchema>
	{
		public ViewColumnSchemaCollection()
		{
		}

		public ViewColumnSchemaCollection(ViewColumnSchemaCollection value) : base(value)
		{
		}
	}

	public class CommandSchemaCollection : SchemaCollection<CommandSchema>
	{
		public CommandSchemaCollection()
		{
		}

		public CommandSchemaCollection(CommandSchemaCollection value) : base(value)
		{
		}
	}

	public class ParameterSchemaCollection : SchemaCollection<ParameterSchema>
	{
		public ParameterSchemaCollection()
		{
		}

		public ParameterSchemaCollection(ParameterSchemaCollection value) : base(value)
		{
		}
	}

	public class CommandResultSchemaCollection : SchemaCollection<CommandResultSchema>
	{
	}

	public class CommandResultColumnSchemaCollection : SchemaCollection<CommandResultColumnSchema>
	{
		public CommandResultColumnSchemaCollection()
		{
		}

		public CommandResultColumnSchemaCollection(CommandResultColumnSchemaCollection value) : base(value)
		{
		}
	}

	/// <summary>
	/// Compares two objects by the value of one named public property.
	/// </summary>
	public class PropertyComparer : IComparer
	{
		private readonly string _propertyName;

		public PropertyComparer(string propertyName)
		{
			_propertyName = propertyName;
		}

		public int Compare(object x, object y)
		{
			// Comparer.Default compares through IComparable, so the property's values must
			// implement it; a null item or a null value sorts before any non-null one.
			return Comparer.Default.Compare(ValueOf(x), ValueOf(y));
		}

		private object ValueOf(object item)
		{
			// The property is looked up on each object's runtime type on every call, so objects of
			// different types compare as long as each has the property.
			return item == null ? null : item.GetType().GetProperty(_propertyName).GetValue(item, null);
		}
	}
}
