/*
 * Keeps a Param object that supplies a Vector3 for each stage number, and persists it as XML in
 * Test.xml under Application.persistentDataPath. loadParam reads the file on demand before
 * answering. Load and Save convert between the file and the field through XmlSerializer, and OnGUI
 * draws buttons that call Save or Load, or print every stored value.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class StatusManager : SingletonMonoBehaviour<StatusManager> {

	public Param param;
	bool loaded;

	// データの読み込み
	public void Load(string filename)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(Param));
		XmlReaderSettings settings = new XmlReaderSettings();
		// Setting XmlResolver to null keeps the reader from fetching external resources that the
		// XML refers to.
		settings.XmlResolver = null;
		// FileMode.Open needs the file to exist, otherwise the constructor throws
		// FileNotFoundException; loadParam checks File.Exists before calling.
		using (FileStream stream = new FileStream(filename, FileMode.Open))
		using (XmlReader reader = XmlReader.Create(stream, settings)) {
			param = (Param)serializer.Deserialize(reader);
		}
	}

	// データの保存
	public void Save(string filename)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(Param));
		// FileMode.Create replaces any earlier file, so each Save writes the whole param from
		// scratch.
		using (FileStream stream = new FileStream(filename, FileMode.Create)) {
			serializer.Serialize(stream, this.param);
		}
	}

	/// <summary>
	/// Reads the file only when it exists and loaded is false; otherwise the current param answers,
	/// whatever it holds.
	/// </summary>
	public Vector3 loadParam(int stageNo){
		if (!this.loaded && File.Exists (this.path ())) {
			this.Load (this.path ());
		}
		return param.get (stageNo);
	}

    private string path()
    {
        string path = Application.persistentDataPath + "/Test.xml";
        return path;
    }

	/// <summary>
	/// Builds one line per stage from 1 to 21, as tN: followed by the Vector3 text from
	/// param.get(N).
	/// </summary>
	private string debugString(){
		string str = string.Empty;
		str += "t1:" + this.param.get (1);
		str += "\n";
		str += "t2:" + this.param.get (2);
		str += "\n";
		str += "t3:" + this.param.get (3);
		str += "\n";
		str += "t4:" + this.param.get (4);
		str += "\n";
		str += "t5:" + this.param.get (5);
		str += "\n";
		str += "t6:" + this.param.get (6);
		str += "\n";
		str += "t7:" + this.param.get (7);
		str += "\n";
		str += "t8:" + this.param.get (8);
		str += "\n";
		str += "t9:" + this.param.get (9);
		str += "\n";
		str += "t10:" + this.param.get (10);
		str += "\n";
		str += "t11:" + this.param.get (11);
		str += "\n";
		str += "t12:" + this.param.get (12);
		str += "\n";
		str += "t13:" + this.param.get (13);
		str += "\n";
		str += "t14:" + this.param.get (14);
		str += "\n";
		str += "t15:" + this.param.get (15);
		str += "\n";
		str += "t16:" + this.param.get (16);
		str += "\n";
		str += "t17:" + this.param.get (17);
		str += "\n";
		str += "t18:" + this.param.get (18);
		str += "\n";
		str += "t19:" + this.param.get (19);
		str += "\n";
		str += "t20:" + this.param.get (20);
		str += "\n";
		str += "t21:" + this.param.get (21);
		return str;
	}

    /// <summary>
    /// IMGUI calls this every frame, so the buttons show whenever the component is enabled.
    /// </summary>
    void OnGUI()
    {
        GUILayout.BeginVertical(GUILayout.Width(200));
        GUILayout.BeginHorizontal();
		if (GUILayout.Button("Save"))
		{
			this.Save(this.path());
		}
		if (GUILayout.Button("Load"))
		{
			this.Load(this.path());
		}
		if (GUILayout.Button("Debug")) {
			MonoBehaviour.print (debugString());
		}
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
}
