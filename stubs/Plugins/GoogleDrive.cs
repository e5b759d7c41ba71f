// Replacement for the cloud drive plugin (GoogleDrive): the drive is a folder on this machine, so
// nothing goes over the network. Sign-in checks the client id it is given; each app (client id) has
// its own app data folder there; an upload adds a file (a same-named file is not replaced) and the
// list gives the newest file first. Each call is a coroutine that answers on the next frame: its
// last Current is the result, or a GoogleDrive.Exception when the call failed.
//
// Layout: FOLDER/appDataFolder/CLIENT_ID/NNNNNN/TITLE, one numbered folder per uploaded file. FOLDER
// is GoogleDrive.Folder when set, else the environment variable GOOGLE_DRIVE_DIR, else the folder
// "drive" beside the app's data folder (so two data folders side by side share one drive).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GoogleDrive
{
	const string CLIENT_ID_SUFFIX = ".apps.googleusercontent.com";
	const string APP_DATA = "appDataFolder";

	/// <summary>The folder standing for the drive (null: the environment variable or the default).</summary>
	public static string Folder;

	/// <summary>A file or folder of the drive.</summary>
	public class File
	{
		public string ID;
		public string Title;
		public string MimeType;
		public long FileSize;
		public bool IsFolder;
		internal string m_path;
	}

	/// <summary>The failure a call ends with (its last Current).</summary>
	public class Exception : System.Exception
	{
		public Exception(string message) : base(message) { }
	}

	string m_clientID;
	bool m_authorized;
	File m_appData;

	public string ClientID
	{
		get { return m_clientID; }
		set { m_clientID = value; }
	}

	public bool IsAuthorized
	{
		get { return m_authorized; }
	}

	/// <summary>This app's own folder on the drive (known once signed in).</summary>
	public File AppData
	{
		get { return m_appData; }
	}

	static string Root()
	{
		if (!string.IsNullOrEmpty(Folder)) return Folder;
		string env = Environment.GetEnvironmentVariable("GOOGLE_DRIVE_DIR");
		if (!string.IsNullOrEmpty(env)) return env;
		string data = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar);
		return Path.Combine(Path.GetDirectoryName(data), "drive");
	}

	/// <summary>Signs in: the client id must be a well-formed one; the app's folder is made if new.</summary>
	public IEnumerator Authorize()
	{
		return new Call(() =>
		{
			if (string.IsNullOrEmpty(m_clientID) || !m_clientID.EndsWith(CLIENT_ID_SUFFIX) || m_clientID.Length == CLIENT_ID_SUFFIX.Length
				|| m_clientID.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				throw new Exception("invalid_client: " + m_clientID);
			string path = Path.Combine(Root(), APP_DATA, m_clientID);
			Directory.CreateDirectory(path);
			m_appData = new File { ID = APP_DATA, Title = APP_DATA, MimeType = "application/vnd.google-apps.folder", IsFolder = true, m_path = path };
			m_authorized = true;
			Debug.Log("[drive] signed in as " + m_clientID);
			return null;
		});
	}

	public IEnumerator Unauthorize()
	{
		return new Call(() =>
		{
			m_authorized = false;
			m_appData = null;
			Debug.Log("[drive] signed out");
			return null;
		});
	}

	/// <summary>The files of a folder, newest first (a List&lt;File&gt;).</summary>
	public IEnumerator ListFiles(File parentFolder)
	{
		return new Call(() =>
		{
			string folder = FolderPath(parentFolder);
			List<string> ids = new List<string>();
			foreach (string dir in Directory.GetDirectories(folder)) ids.Add(Path.GetFileName(dir));
			ids.Sort(string.CompareOrdinal);
			ids.Reverse();
			List<File> files = new List<File>();
			foreach (string id in ids)
			{
				string[] content = Directory.GetFiles(Path.Combine(folder, id));
				if (content.Length != 1) continue;
				files.Add(new File { ID = id, Title = Path.GetFileName(content[0]), FileSize = new FileInfo(content[0]).Length, m_path = content[0] });
			}
			Debug.Log("[drive] list " + parentFolder.Title + ": " + files.Count + " file(s)");
			return files;
		});
	}

	/// <summary>The bytes of a file (a byte[]).</summary>
	public IEnumerator DownloadFile(File file)
	{
		return new Call(() =>
		{
			CheckSignedIn();
			if (file == null || file.IsFolder || file.m_path == null || !System.IO.File.Exists(file.m_path))
				throw new Exception("notFound: " + (file == null ? "null" : file.ID));
			byte[] data = System.IO.File.ReadAllBytes(file.m_path);
			Debug.Log("[drive] download " + file.Title + " (" + data.Length + " bytes)");
			return data;
		});
	}

	/// <summary>Adds a file to a folder; the result is the new File.</summary>
	public IEnumerator UploadFile(string title, string mimeType, File parentFolder, byte[] data)
	{
		return new Call(() =>
		{
			string folder = FolderPath(parentFolder);
			if (string.IsNullOrEmpty(title) || title.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				throw new Exception("invalid title: " + title);
			if (string.IsNullOrEmpty(mimeType) || mimeType.IndexOf('/') <= 0)
				throw new Exception("invalid mimeType: " + mimeType);
			if (data == null)
				throw new Exception("no data");
			int next = 1;
			foreach (string dir in Directory.GetDirectories(folder))
			{
				int n;
				if (int.TryParse(Path.GetFileName(dir), out n) && n >= next) next = n + 1;
			}
			string id = next.ToString("D6");
			string path = Path.Combine(folder, id, title);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			System.IO.File.WriteAllBytes(path, data);
			Debug.Log("[drive] upload " + title + " (" + mimeType + ", " + data.Length + " bytes) as " + id);
			return new File { ID = id, Title = title, MimeType = mimeType, FileSize = data.Length, m_path = path };
		});
	}

	/// <summary>The result a finished call ended with, as T (default when it is not one).</summary>
	public static T GetResult<T>(IEnumerator async)
	{
		object r = async.Current;
		return r is T ? (T)r : default(T);
	}

	void CheckSignedIn()
	{
		if (!m_authorized) throw new Exception("unauthorized");
	}

	string FolderPath(File folder)
	{
		CheckSignedIn();
		if (folder == null || !folder.IsFolder || folder.m_path == null || !Directory.Exists(folder.m_path))
			throw new Exception("notFound: " + (folder == null ? "null" : folder.ID));
		return folder.m_path;
	}

	/// <summary>
	/// One call: it runs on its first step and ends on the next, keeping the result (or the
	/// failure) as its Current.
	/// </summary>
	class Call : IEnumerator
	{
		readonly Func<object> m_body;
		int m_step;
		object m_current;

		public Call(Func<object> body)
		{
			m_body = body;
		}

		public object Current
		{
			get { return m_current; }
		}

		public bool MoveNext()
		{
			if (m_step++ > 0) return false;
			try
			{
				m_current = m_body();
			}
			catch (Exception e)
			{
				Debug.Log("[drive] error: " + e.Message);
				m_current = e;
			}
			catch (IOException e)
			{
				Debug.Log("[drive] error: " + e.Message);
				m_current = new Exception(e.Message);
			}
			catch (UnauthorizedAccessException e)
			{
				Debug.Log("[drive] error: " + e.Message);
				m_current = new Exception(e.Message);
			}
			return true;
		}

		public void Reset()
		{
			m_step = 0;
			m_current = null;
		}
	}
}
