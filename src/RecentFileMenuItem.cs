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
    /// Keeps the trailing path segments that fit within A_1, and prefixes the first segment plus an
    /// elision mark only if that still fits. A lone last segment longer than A_1 is truncated to
    /// its first A_1 characters.
    /// </summary>
    public static string ShortenPath(string A_0, int A_1) {
        if(A_0.Length <= A_1) {
            return A_0;
        }
        char[] ba = new char[] { '\\' };
        string[] bb = A_0.Split(ba);
        StringBuilder bc = new StringBuilder();
        int bd = bc.Length;
        // Room reserved for the first segment plus three elision characters; it is counted once,
        // the first time it fits.
        int be = bb[0].Length + 3;
        bool bf = false;
        for(int bi = bb.Length - 1; bi > 0; bi--) {
            string bg = '\\' + bb[bi];
            int bh = bg.Length;
            if(bd + bh > A_1) {
                break;
            }
            bc.Insert(0, bg);
            bd += bh;
            if(!bf && (bd + be <= A_1)) {
                bf = true;
                bd += be;
            }
        }
        if(bc.Length == 0) {
            return bb[bb.Length - 1].Substring(0, A_1);
        }
        if(bf) {
            bc.Insert(0, bb[0] + StringDecoder.Decode("ᓅᒗᒗᒗ"));
        }
        return bc.ToString();
    }
}
