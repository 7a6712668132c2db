using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Cryptography;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
  /// <summary>
  /// Writer class to extend XmlTextWriter to allow computation of SHA512Managed hash code.
  /// </summary>
  public class XmlHashWriter : XmlTextWriter
  {
    /// <summary>
    /// The writer and CheckHashCode must use the same algorithm. The placeholder length comes from
    /// HashSize: 512 bits give 128 hex digits.
    /// </summary>
    private static Type HasherType = typeof(SHA512Managed);
    private static Encoding DefaultEncoding = Encoding.UTF8;

    private Encoding m_encoding;
    private HashAlgorithm m_hasher;
    private long m_hashPosition;
    private string m_hashAttrName;
    private bool m_firstElementDone;

    /// <summary>
    /// Constructor; the hash algorithm is SHA512Managed, as also used in the
    /// CheckHashCode(Stream,String) member.
    /// </summary>
    /// <param name="stream">Stream for XML data.</param>
    /// <param name="encoding">Text encoding.</param>
    /// <param name="attributeName">Name of attribute to store computed hash value.</param>
    public XmlHashWriter(Stream stream, Encoding encoding, string attributeName)
      : base(stream, encoding)
    {
      // m_encoding is used only to measure byte counts; a null encoding is measured as UTF-8.
      this.m_encoding = ( encoding != null ) ? encoding : DefaultEncoding;
      this.m_hasher = Activator.CreateInstance(HasherType) as HashAlgorithm;
      this.m_hashAttrName = attributeName;
    }

    /// <summary>
    /// Dispose of internal hash algorithm before invoking super class Dispose method, enabling overriding
    /// subclass to do whatever it needs to.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (disposing)
        {
          // The hasher is released only on explicit disposal; base.Dispose runs in the finally
          // regardless.
          IDisposable tmp = this.m_hasher;
          if (tmp != null)
          {
            tmp.Dispose();
          }
          this.m_hasher = null;
        }
      }
      finally
      {
        // Allow overriding class to do whatever it needs to in its finally block
        base.Dispose(disposing);
      }
    }

    /// <summary>
    /// Checks the hash code found as the value of the given attribute.  The code is stored
    /// as the hex string representation of the byte array; the check copies the stream
    /// to a temporary file with the attribute value replaced by tokens of the same size,
    /// hashes that copy and compares the result with the stored code.  The stream position
    /// is restored afterwards.
    /// </summary>
    /// <param name="stream">Stream with the XML data to check.</param>
    /// <param name="attributeName">Name of attribute where the hash code is stored.</param>
    /// <returns>true if matched, false otherwise.</returns>
    public static bool CheckHashCode(Stream stream, string attributeName)
    {
      // The caller's position is restored even when the check throws.
      long position = stream.Position;
      try
      {
        return _CheckHashCode(stream, attributeName);
      }
      finally
      {
        stream.Position = position;
      }
    }

    private static bool _CheckHashCode(Stream stream, string attributeName)
    {
      // read thru XML document until we find the attribute of interest... 
      string hashCodeStr = null;
      XmlTextReader reader = new XmlTextReader(stream);
      // With no resolver, no external resources are fetched while scanning.
      reader.XmlResolver = null;
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element)
        {
          // Only the first element carrying the attribute is used.
          if (reader.MoveToAttribute(attributeName))
          {
            hashCodeStr = reader.Value;
            break;
          }
        }
      }

      if (hashCodeStr == null)
      {
        // It's not there, so just fail!
        return false;
      }

      // default is UTF-8 if not provided in the XML header
      Encoding encoding = reader.Encoding;
      if (encoding == null)
      {
        encoding = DefaultEncoding;
      }

      // Find where the attribute value starts
      stream.Position = 0;
      // The byte pattern name=" must match what XmlTextWriter emitted: a double quote and no
      // whitespace around '='.
      string text = attributeName + "=\"";
      long offset = FindStringInStream(stream, encoding, text);
      if (offset < 0)
      {
        // can't find it, fail!
        return false;
      }

      // pos is the byte offset of the first character of the stored value.
      long pos = offset + encoding.GetByteCount(text);

      ////////////////////////////////////////////////////////////////////////
      // make the temp file with the attribute-value hole filled with a token
      //
      // the filled hole must be the same as the hole so we use the same algorithm.

      // I pass the path to the temporary file because, after I have used it I would
      // like to destroy it, and I can't do that without a path name string

      string path = System.IO.Path.GetTempFileName();

      // make the dummy copy
      stream.Position = 0;
      string computedHashStr = null;
      using (FileStream outFile = new FileStream(path,
        FileMode.Create, FileAccess.ReadWrite))
      {
        using (HashAlgorithm hasher = Activator.CreateInstance(HasherType) as HashAlgorithm)
        {
          // write the unchanged prefix part of file from dummy
          for (int i = 0; i < pos; i++)
          {
            outFile.WriteByte((byte)stream.ReadByte());
          }

          // write the tokens; it is important to replace just the exact stuff,
          // because what the hash is performed on has to be the same
          byte[] token = encoding.GetBytes("X");
          // The stored hex digits are skipped and X's are written in their place. This rebuilds
          // exactly the bytes that were hashed when the file was written, provided a hex digit and
          // "X" have the same byte width.
          for (int i = 0; i < (hasher.HashSize / 8) * 2; i++)
          {//hex digits per byte * number of bytes
            stream.Position += token.Length;
            outFile.Write(token, 0, token.Length);
          }

          // write the final part of the file
          byte[] buffer = new byte[2048];
          int count;
          while (0 < (count = stream.Read(buffer, 0, buffer.Length)))
          {
            outFile.Write(buffer, 0, count);
          }

          ////////////////////////////////////////////////////////////////////////
          // compute the hash code of the dummy file

          outFile.Position = 0;
          byte[] hashBytes = hasher.ComputeHash(outFile);
          // create a hex digit from hash string now
          computedHashStr = BitConverter.ToString(hashBytes);
          // BitConverter gives "AB-CD-..."; stripping the dashes yields uppercase hex. The ordinal
          // comparison below is therefore case-sensitive.
          computedHashStr = computedHashStr.Replace("-", "");
        }
      }

      // delete the dummy file
      try
      {
        // A failed delete is ignored and the temp file stays behind.
        File.Delete(path);
      }
      catch
      {
        // This doesn't really matter...
      }

      return (computedHashStr == hashCodeStr);
    }

    /// <summary>
    /// Overrides WriteStartElement in order to reserve room for the hash code as an attribute
    /// of the first element written.
    /// </summary>
    public override void WriteStartElement(string prefix, string localName, string ns)
    {
      base.WriteStartElement(prefix, localName, ns);

      // if this is the first element done, write the hash code attribute into it, filled with
      // tokens of the same length as the hex string of the hash code, which will be computed
      // once we are done and written as the value of that attribute.
      if (!this.m_firstElementDone)
      {
        // get the actual position right into hash position
        Flush();
        // After Flush the position covers the start tag, so the placeholder attribute begins here.
        this.m_hashPosition = this.BaseStream.Position;

        // find how many hex characters we will write as tokens
        int tokenCount = (m_hasher.HashSize / 8) * 2;  // two hex digits per byte
        StringBuilder tokenString = new StringBuilder();
        for (int i = 0; i < tokenCount; i++)
        {
          // at this moment until we finish the file we don't know the hex digits of the hash
          tokenString.Append('X');
        }

        // write the attribute with this token string in it
        WriteAttributeString(this.m_hashAttrName, tokenString.ToString());

        // indicator to avoid the rest of this
        this.m_firstElementDone = true;
      }
    }

    /// <summary>
    /// Compute the hash code for the file as encoded so far, and store that in the written file.
    /// It is expected that this be called once the caller is done writing the XML to the file.
    /// </summary>
    public void ComputeAndWriteHash()
    {
      // force everything to be written to the file
      Flush();

      // save the position because we will be changing it, and restore it after we are done
      long savedPosition = this.BaseStream.Position;
      // The hash covers the whole stream with the X placeholder. Call this once, after all content
      // is written: a second call would hash the real digits instead. BaseStream must be readable
      // and seekable.
      try
      {
        // and start at the begining of the stream
        this.BaseStream.Position = 0;

        // use helper method which computes the hash code, and returns a hex digit
        // encoding of the bytes
        StringBuilder hashDigits = ComputeHashString(this.BaseStream, this.m_hasher);

        // restore the stream to the start of the hash string
        this.BaseStream.Position = this.m_hashPosition;

        // skip the one-space prefix written above in WriteStartElement
        this.BaseStream.Position += this.m_encoding.GetByteCount(" ");

        // and write the attribute with the hash code as its value
        WriteAttributeString(this.m_hashAttrName, hashDigits.ToString());
        // The rewritten attribute is pushed out before the finally moves the position back to the
        // end.
        Flush();  // again, write things out

      }
      finally
      {
        // restore the stream postion for the benefit of the caller
        this.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// This hashes from the current position to the end and returns uppercase hex without
    /// separators: 64 bytes give 128 characters.
    /// </summary>
    private static StringBuilder ComputeHashString(Stream stream, HashAlgorithm hasher)
    {
      // compute the hash of the stream via the hash algorithm
      byte[] hashBytes = hasher.ComputeHash(stream);

      // now create a hex digit hash string from the bytes
      StringBuilder builder = new StringBuilder(BitConverter.ToString(hashBytes));
      // remove the stupid delimiters between the hex digit pairs
      builder.Replace("-", "");
      return builder;
    }

    /// <summary>
    /// It returns the byte offset where str's encoded bytes first occur at or after the current
    /// position, or -1.
    /// </summary>
    private static long FindStringInStream(Stream stream, Encoding encoding, string str)
    {
      // don't find string if it's empty string inside
      if (str.Length == 0)
      {
        return -1;
      }

      byte[] token = encoding.GetBytes(str);
      int tokenPosition = 0;
      long streamMark = -1;
      while (stream.Position < stream.Length)
      {
        if (token[tokenPosition] == stream.ReadByte())
        {
          // remember the position of the hit for the 0'th item in the string.
          if (tokenPosition == 0)
          {
            streamMark = stream.Position - 1;
          }

          if (tokenPosition == token.Length - 1)
          {
            return streamMark;
          }
          tokenPosition += 1;

        }
        else  // if we were in the middle of a hit, and it was aborted, rewind
            if (0 < tokenPosition)
        {
          tokenPosition = 0;
          // After a partial match fails, the scan rewinds to one past its start so overlapping
          // candidates are still found: "aab" in "aaab" is found at 1.
          stream.Position = streamMark + 1;
        }
      }

      // we didn't find it
      return -1;
    }
  }
}
