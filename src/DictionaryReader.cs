using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

/// <summary>
/// Reads UTF-8 key=value lines. The read offset only moves forward, so one instance reads its
/// buffer once.
/// </summary>
public class DictionaryReader
{
	byte[] mBuffer;
	int mOffset = 0;
	
	public DictionaryReader (byte[] bytes) { mBuffer = bytes; }
	public DictionaryReader (TextAsset asset) { mBuffer = asset.bytes; }
	
	/// <summary>
	/// Whether there is still data left to read.
	/// </summary>
	
	public bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }
	
	/// <summary>
	/// Decodes a part of the buffer as UTF-8 text.
	/// </summary>

	static string ReadLine (byte[] buffer, int start, int count) { return Encoding.UTF8.GetString(buffer, start, count); }
	
	/// <summary>
	/// Read an entire line from the buffer. Lines are expected to end with a new line character.
	/// </summary>
	
	public string ReadLine ()
	{
		// mBuffer must not be null here. The loop below skips every byte under 32, so blank lines
		// and a leftover \r or \n are consumed.
		int max = mBuffer.Length;
		while (mOffset < max && (mBuffer[mOffset] < 32)) ++mOffset;

		int end = mOffset;

		if (end < max)
		{
			for (; end < max; ++end)
			{
				int b = mBuffer[end];
				if (b == '\n' || b == '\r') break;
			}
			// Steps past the break byte. With no break, end is max+1, so the count below still
			// covers every remaining byte. Example: "a=1\n" gives end 4 and a 3-byte line.
			end++;

			string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
			mOffset = end;
			return line;
		}
		// Only control bytes were left, so there is no line to return.
		mOffset = max;
		return null;
	}
	
	/// <summary>
	/// Assume that the entire file is a list of "image = sprite1 sprite2 sprite3..."
	/// entries and read them as a dictionary.
	/// </summary>
	
	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = new char[] { '=' };
		
		while (canRead)
		{
			string line = ReadLine();
			if (line == null) break;
            // Leading spaces are not stripped, so an indented // line is parsed as data.
            if (line.StartsWith("//")) continue;

            // Splits at the first '=' only, so values may contain '='. A line with an empty key or
            // value gives one part and is skipped.
            string[] split = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);

			if (split.Length == 2)
			{
				string key		= split[0].Trim();
				// A literal backslash-n in the file becomes a real newline.
				string val		= split[1].Trim().Replace("\\n", "\n");
				// A repeated key overwrites the earlier value.
				dict[key]		= val;
			}
		}
		return dict;
	}

	/// <summary>
	/// Assume that the entire file is a list of "image = sprite1 sprite2 sprite3..."
	/// entries and read them as a dictionary.
	/// </summary>
	
	public Dictionary<string, float> ReadDictionaryFloat ()
	{
		Dictionary<string, float> dict = new Dictionary<string, float>();
		char[] separator = new char[] { '=' };
		
		while (canRead)
		{
			string line = ReadLine();
			if (line == null) break;
            if (line.StartsWith("//")) continue;

            string[] split = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);

			if (split.Length == 2)
			{
				string key		= split[0].Trim();
				string val		= split[1].Trim().Replace("\\n", "\n");
                float fVal;
                // The invariant culture parses "1.5" the same on every device locale. Values that
                // fail to parse are dropped.
                if (float.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out fVal))
				    dict[key]		= fVal;
			}
		}
		return dict;
	}
}
