// Stand-in for the outside MouryWWW loader that MouryBase drives: DecodeString reads the named file,
// DecodeBytes takes a buffer; each result is handed out once by GetResultString/GetResultBytes, then null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class MouryWWW : IDisposable
{
    readonly Queue<byte[]> results = new Queue<byte[]>();

    public string error { get; private set; }

    public void DecodeString(string srcfile)
    {
        if (File.Exists(srcfile)) results.Enqueue(File.ReadAllBytes(srcfile));
        else error = "file not found: " + srcfile;
    }

    public void DecodeBytes(byte[] srcbuffer) => results.Enqueue(srcbuffer);

    public byte[] GetResultBytes() => results.Count > 0 ? results.Dequeue() : null;

    public string GetResultString() => results.Count > 0 ? Encoding.UTF8.GetString(results.Dequeue()) : null;

    public void Dispose() => results.Clear();
}
