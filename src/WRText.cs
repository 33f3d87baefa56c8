/*
 * Keeps seven flags, each "0" or "1" on its own line, in MyData.txt under the persistent data
 * path. Start creates the file with seven zeros when it is missing and caches the lines. GetInfo
 * rereads the file on every call. SetInfo rewrites the whole file from the cache, setting one flag
 * and recomputing the last one.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class WRText : MonoBehaviour
{
	private ArrayList infoall = null;

	public GUISkin skin;

	public static WRText instance;

	private void Start()
	{
		instance = this;
		// Each CreateFile call appends one line, so these seven calls produce a file of seven "0"
		// lines.
		if (!new FileInfo(Application.persistentDataPath + "//MyData.txt").Exists)
		{
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
			CreateFile(Application.persistentDataPath, "MyData.txt", "0");
		}
		infoall = LoadFile(Application.persistentDataPath, "MyData.txt");
	}

	public bool GetInfo(int index)
	{
		infoall = LoadFile(Application.persistentDataPath, "MyData.txt");
		// Indexing throws when index is beyond the lines read. If the file could not be opened,
		// LoadFile returns null and the lookup fails.
		if ((string)infoall[index] == "1")
		{
			return true;
		}
		return false;
	}

	public void SetInfo(int index)
	{
		// The file is deleted first because CreateFile only appends. The loop then writes exactly
		// seven lines from the cached infoall, so index must be 0 to 6 and Start must have run.
		DeleteFile(Application.persistentDataPath, "MyData.txt");
		bool has2 = false;
		bool has3 = false;
		bool has4 = false;
		bool has5 = false;
		infoall[index] = "1";
		for (int i = 0; i < 7; i++)
		{
			// The has flags are set as i passes 2 to 5, so they are ready by the time i reaches 6.
			if (i == 2 && (string)infoall[2] == "1")
			{
				has2 = true;
			}
			if (i == 3 && (string)infoall[3] == "1")
			{
				has3 = true;
			}
			if (i == 4 && (string)infoall[4] == "1")
			{
				has4 = true;
			}
			if (i == 5 && (string)infoall[5] == "1")
			{
				has5 = true;
			}
			if (i == index)
			{
				CreateFile(Application.persistentDataPath, "MyData.txt", "1");
				infoall[i] = "1";
			}
			else if (i == 6)
			{
				if (has2 && has3 && has4 && has5)
				{
					CreateFile(Application.persistentDataPath, "MyData.txt", "1");
				}
				else
				{
					CreateFile(Application.persistentDataPath, "MyData.txt", "0");
				}
			}
			else
			{
				CreateFile(Application.persistentDataPath, "MyData.txt", (string)infoall[i]);
			}
		}
	}

	private void GetAllCJ()
	{
		// With seven lines the loop checks indices 2 to 4. Any "0" returns early; otherwise flag 5
		// is set through SetInfo.
		for (int i = 2; i < infoall.Count - 2; i++)
		{
			if ((string)infoall[i] == "0")
			{
				return;
			}
		}
		instance.SetInfo(5);
	}

	private void CreateFile(string path, string name, string info)
	{
		StreamWriter streamWriter;
		FileInfo fileInfo = new FileInfo(path + "//" + name);
		// The file is created on the first write and appended to after that.
		if (!fileInfo.Exists)
		{
			streamWriter = fileInfo.CreateText();
		}
		else
		{
			streamWriter = fileInfo.AppendText();
		}
		streamWriter.WriteLine(info);
		streamWriter.Close();
		streamWriter.Dispose();
	}

	private ArrayList LoadFile(string path, string name)
	{
		StreamReader streamReader = null;
		try
		{
			streamReader = File.OpenText(path + "//" + name);
		}
		catch (System.Exception)
		{
			// Any open failure, such as a missing file, yields null rather than an empty list.
			return null;
		}
		string text;
		ArrayList arrayList = new ArrayList();
		while ((text = streamReader.ReadLine()) != null)
		{
			arrayList.Add(text);
		}
		streamReader.Close();
		streamReader.Dispose();
		return arrayList;
	}

	private void DeleteFile(string path, string name)
	{
		File.Delete(path + "//" + name);
	}
}
