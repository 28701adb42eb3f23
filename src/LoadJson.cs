using UnityEngine;
using System.IO;
public class LoadJson 
{
    /// <summary>
    /// Reads a file under StreamingAssets/JsonFile and parses it; returns the default value for an
    /// empty file. The reader is closed once read.
    /// </summary>
    public static T JsonType<T>(string jsonFile)
    {
        //include the position of the file
        string path = Application.streamingAssetsPath + "/JsonFile/" + jsonFile;
        //create stream reader
        StreamReader stream_reader = new StreamReader(path);
        if (stream_reader == null)
        {
            Debug.Log("数据流错误");
            return default(T);
        }
        string json = stream_reader.ReadToEnd();
        stream_reader.Close();
        if (json.Length > 0)
        {
            return JsonUtility.FromJson<T>(json);
        }
        return default(T);
    }
}
