/*
 * Keeps a static, index-aligned table of lab names and node labels that init fills from one of
 * three CRLF-separated text resources, chosen by currentNode. currentNode must be set before init
 * is called, and labCount then bounds both lookups, which map a scene name to a trimmed name or to
 * an index.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;


using System.IO.Compression;

using System;


public static class LordeTia_Labs

{

		public static string[] strLabName;

		public static string[] strLabNode;

		

		public static int labCount;

		private static string target;

		private static string source;



		public static int conutAllK;

		public static int conutSELSALOR;

		public static int conutYPK;

		public static string currentNode;

		public static float ScrollbarVerticalValue;



		static LordeTia_Labs()

		{

				// Both arrays have 279 slots, so init throws if the chosen resource splits into
				// more lines than that.
				LordeTia_Labs.strLabName = new string[279];

				LordeTia_Labs.strLabNode = new string[279];

				LordeTia_Labs.labCount = 0;

				LordeTia_Labs.target = "文件路径不存在！请修改变量Target。";

				LordeTia_Labs.source = "文件路径不存在！请修改变量Source。";

				LordeTia_Labs.currentNode = string.Empty;

				LordeTia_Labs.ScrollbarVerticalValue = 1f;

		}



		public static void init()

		{

				TextAsset qcAsset = (TextAsset)Resources.Load("allLabsQC");

				TextAsset ypAsset = (TextAsset)Resources.Load("allLabsYP");

				TextAsset labsNameAsset = (TextAsset)Resources.Load("labsName");

				string[] qcLines = qcAsset.text.Split(new string[]

				{

						"\r\n"

				}, StringSplitOptions.None);

				string[] ypLines = ypAsset.text.Split(new string[]

				{

						"\r\n"

				}, StringSplitOptions.None);

				string[] labsNameLines = labsNameAsset.text.Split(new string[]

				{

						"\r\n"

				}, StringSplitOptions.None);

				// These counts include a trailing empty entry when a resource ends with CRLF,
				// because StringSplitOptions.None keeps empty pieces.
				LordeTia_Labs.conutAllK = qcLines.Length;

				LordeTia_Labs.conutSELSALOR = ypLines.Length;

				LordeTia_Labs.conutYPK = labsNameLines.Length;

				// At most one branch runs, and an unmatched currentNode leaves the arrays and
				// labCount from any earlier call unchanged.
				if (LordeTia_Labs.currentNode == "WeiZhi")

				{

						for (int i = 0; i < LordeTia_Labs.conutAllK; i++)

						{

								LordeTia_Labs.strLabName[i] = qcLines[i];

								LordeTia_Labs.strLabNode[i] = "";

						}

						LordeTia_Labs.labCount = LordeTia_Labs.conutAllK;

						return;

				}

				if (LordeTia_Labs.currentNode == "QiChuang")

				{

						for (int i = 0; i < LordeTia_Labs.conutSELSALOR; i++)

						{

								LordeTia_Labs.strLabName[i] = ypLines[i];

								LordeTia_Labs.strLabNode[i] = "";

						}

						LordeTia_Labs.labCount = LordeTia_Labs.conutSELSALOR;

						return;

				}

				if (LordeTia_Labs.currentNode == "YePian")

				{

						for (int i = 0; i < LordeTia_Labs.conutYPK; i++)

						{

								LordeTia_Labs.strLabName[i] = labsNameLines[i];

								LordeTia_Labs.strLabNode[i] = "未知关键词";

						}

						LordeTia_Labs.labCount = LordeTia_Labs.conutYPK;

				}

		}



		public static string SceneNameToLabName(string strSceneName)

		{

				for (int i = 0; i < LordeTia_Labs.labCount; i++)

				{

						if (LordeTia_Labs.strLabName[i] == strSceneName)

						{

								// Drops the first three characters, so a stored "01-Name" returns
								// "Name"; a stored name shorter than three characters throws here.
								return LordeTia_Labs.strLabName[i].Substring(3, LordeTia_Labs.strLabName[i].Length - 3);

						}

				}

				return string.Empty;

		}

		
		public static int SceneNameToIndex(string strSceneName)

		{

				for (int i = 0; i < LordeTia_Labs.labCount; i++)

				{

						// Entries tagged [KL] match by substring, so "Foo" finds "[KL]Foo", while
						// other entries need an exact match; the first match wins and -1 means
						// none.
						if (LordeTia_Labs.strLabName[i].IndexOf("[KL]") != -1)

						{

								if (LordeTia_Labs.strLabName[i].IndexOf(strSceneName) != -1)

								{

										return i;

								}

						}

						else if (LordeTia_Labs.strLabName[i] == strSceneName)

						{

								return i;

						}

				}

				return -1;

		}

}
