using CodeSmith.Studio;
using System;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// The menu text shows the entry number followed by the path shortened to 40 characters.
/// </summary>
internal class RecentFileMenuItem : MenuItem {
    private string filePath = "";
    private int number = 0;

    public RecentFileMenuItem(int number, string filePath) {
        this.filePath = filePath;
        this.number = number;
        base.Text = StringDecoder.Decode("ᒏ") + number.ToString() + StringDecoder.Decode("ᒉ") + RecentFileMenuItem.ShortenPath(this.FilePath, 40);
    }

    public string FilePath {
        get {
            return this.filePath;
        }
    }

    public int Number {
        get {
            return this.number;
        }
    }

    /// <summary>
    /// Keeps the trailing path segments that fit within maxLength, and prefixes the first segment plus an
    /// elision mark only if that still fits. A lone last segment longer than maxLength is truncated to
    /// its first maxLength characters.
    /// </summary>
    public static string ShortenPath(string path, int maxLength) {
        if(path.Length <= maxLength) {
            return path;
        }
        char[] separators = new char[] { '\\' };
        string[] segments = path.Split(separators);
        StringBuilder shortened = new StringBuilder();
        int length = shortened.Length;
        // Room reserved for the first segment plus three elision characters; it is counted once,
        // the first time it fits.
        int headLength = segments[0].Length + 3;
        bool headAdded = false;
        for(int i = segments.Length - 1; i > 0; i--) {
            string segment = '\\' + segments[i];
            int segmentLength = segment.Length;
            if(length + segmentLength > maxLength) {
                break;
            }
            shortened.Insert(0, segment);
            length += segmentLength;
            if(!headAdded && (length + headLength <= maxLength)) {
                headAdded = true;
                length += headLength;
            }
        }
        if(shortened.Length == 0) {
            return segments[segments.Length - 1].Substring(0, maxLength);
        }
        if(headAdded) {
            shortened.Insert(0, segments[0] + StringDecoder.Decode("ᓅᒗᒗᒗ"));
        }
        return shortened.ToString();
    }
}
