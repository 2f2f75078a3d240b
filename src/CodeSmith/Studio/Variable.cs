using System;

namespace CodeSmith.Studio
{
	/// <summary>
	/// A variable declared in a template or in its code: its name, the name of its type and the
	/// index of the token that declares it. A negative token index means no recorded position.
	/// </summary>
	[Serializable]
	public class Variable
	{
		private string _name;
		private string _variableTypeName;
		private int _tokenIndex;
		private bool _isValid = true;

		public Variable(string name, string variableTypeName) : this(name, variableTypeName, -1)
		{
		}

		public Variable(string name, string variableTypeName, int tokenIndex)
		{
			_name = name;
			_variableTypeName = variableTypeName;
			_tokenIndex = tokenIndex;
		}

		public string Name
		{
			get { return _name; }
		}

		public string VariableTypeName
		{
			get { return _variableTypeName; }
		}

		public int TokenIndex
		{
			get { return _tokenIndex; }
		}

		/// <summary>
		/// Cleared when the declaring token no longer reads the variable's name.
		/// </summary>
		public bool IsValid
		{
			get { return _isValid; }
			set { _isValid = value; }
		}
	}
}
