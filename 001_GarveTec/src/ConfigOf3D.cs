/*
 * Reads two text files from a folder derived from the application data path and copies their
 * values into static settings on Lab3D and ChemCommon. When a file is missing, the matching method
 * writes default lines and then calls itself to read them back. Awake sets the path prefix before
 * the two delayed Invoke calls run, so reads depend on Awake having run first.
 */
using System;
using System.IO;
using UnityEngine;

public class ConfigOf3D : MonoBehaviour
{
	private string url;

	private int End;

	public ConfigOf3D()
	{
	}

	private void Awake()
	{
		url = Application.dataPath;
		// End marks the last occurrence of a separator in the data path; every Substring(0, End)
		// below keeps only the part before it as the folder prefix.
		End = url.LastIndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(15084));
		// Each call is resolved by method name and runs 0.5 seconds later.
		base.Invoke(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151736), 0.5f);
		base.Invoke(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151760), 0.5f);
	}

	private void Update()
	{
	}

	public void wwwGetText()
	{
		if (File.Exists(url.Substring(0, End) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151784)))
		{
			string[] lines = File.ReadAllLines(url.Substring(0, End) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151784));
			Lab3D.typeOf3D = lines[0];
			Lab3D.EyeDis = float.Parse(lines[1]);
			// A third line matching neither compared string leaves ChangeLR at its previous value.
			if (lines[2] == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151814))
			{
				Lab3D.ChangeLR = 1;
			}
			else if (lines[2] == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151824))
			{
				Lab3D.ChangeLR = -1;
			}
		}
		else
		{
			StreamWriter streamWriter = new FileInfo(url.Substring(0, End) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151784)).CreateText();
			streamWriter.WriteLine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27160));
			streamWriter.WriteLine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151834));
			streamWriter.WriteLine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151814));
			streamWriter.Close();
			streamWriter.Dispose();
			// The recursive call reads the file just written, so it takes the read branch and
			// stops.
			wwwGetText();
		}
	}

	public void wwwFcsText()
	{
		if (File.Exists(url.Substring(0, End) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151848)))
		{
			string[] lines = File.ReadAllLines(url.Substring(0, End) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151848));
			ChemCommon.FcsStyle = int.Parse(lines[0]);
		}
		else
		{
			StreamWriter streamWriter = new FileInfo(url.Substring(0, End) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151848)).CreateText();
			streamWriter.WriteLine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(15006));
			streamWriter.Close();
			streamWriter.Dispose();
			wwwFcsText();
		}
	}
}
