// Stand-in for the outside drawing/shared helper namespaces (ActiproSoftware.Drawing,
// ActiproSoftware.Shared, ActiproSoftware.ComponentModel, ActiproSoftware.Collections): a text
// range, and the three namespaces the callers import without using any type of them.

namespace ActiproSoftware.Drawing
{
	/// <summary>A range of offsets: StartOffset inclusive, EndOffset exclusive.</summary>
	public struct Range
	{
		public Range(int startOffset, int endOffset)
		{
			StartOffset = startOffset;
			EndOffset = endOffset;
		}

		public int StartOffset { get; private set; }

		public int EndOffset { get; private set; }

		public int Length
		{
			get { return EndOffset - StartOffset; }
		}
	}
}

namespace ActiproSoftware.Shared
{
	internal class NamespaceMarker
	{
	}
}

namespace ActiproSoftware.ComponentModel
{
	internal class NamespaceMarker
	{
	}
}

namespace ActiproSoftware.Collections
{
	internal class NamespaceMarker
	{
	}
}
