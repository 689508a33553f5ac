/*
 * Resolves data file locations per platform and moves typed objects in and out of them. The
 * synchronous save and load methods use either the persistent data folder, in XML or binary form
 * by mode, or a local Data folder for editor data. The callback overloads pick a streaming-assets
 * location and hand the full path to the resource manager's async text loader. When the text
 * arrives, they deserialize it or wrap it. The static mfilePath is shared and overwritten on each
 * async call, but it is joined to the file name before the load starts.
 */
using System;
using UnityEngine;
public class DataUtil
{
    static string mPath = "file://" + Application.streamingAssetsPath + "/" ;
    static string mAndroidPath = "jar:file://" + Application.dataPath + "!/assets/";
    static string mEditorPath = "./Data/";

    /// <summary>
    /// Joined straight to file names with no further separator, for every persistent-data read and
    /// write.
    /// </summary>
    static string mPersistentDataPath = Application.persistentDataPath + @"//";

    static string mfilePath;

    /// <summary>
    /// Any mode other than XML falls through to the binary reader.
    /// </summary>
    public static T LoadFromFile<T>(string fileName , FileIOMode mode = FileIOMode.XML)
    {
        T retData = default(T);

        if (mode == FileIOMode.XML)
        {
            retData = XMLFileUtil.ReadFromFile<T>(mPersistentDataPath + fileName);
        }
        else
        {
            retData = BinaryFileUtil.ReadFromFile<T>(mPersistentDataPath + fileName);
        }

        return retData;
    }

    public static void SaveToFile<T>(string fileName  ,T obj , FileIOMode mode = FileIOMode.XML )
    {
        if (mode == FileIOMode.XML)
        {
            XMLFileUtil.WriteToFile<T>(mPersistentDataPath + fileName,obj);
        }
        else
        {
            BinaryFileUtil.WriteToFile<T>(mPersistentDataPath + fileName, obj);
        }
    }

    public static T LoadEditorData<T>(string fileName)
    {
        T retData = XMLFileUtil.ReadFromFile<T>(mEditorPath + fileName);
        return retData;
    }

    public static void SaveEditorData<T>(string fileName , T obj)
    {
        XMLFileUtil.WriteToFile<T>(mEditorPath + fileName, obj);
    }

    public static void LoadFromFile<T>(string fileName, Action<T> onData)
    {
        bool editorPathSet = false;
        // Only these four names can be read from the project's Data folder, and only in the
        // Windows editor; elsewhere they load like any other file.
        if ( fileName == "LevelData.xml" || fileName == "LevelProceduresData.xml" || fileName == "GameGuideData.xml" || fileName == "LevelPos.xml" )
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                int lastpos = mPath.LastIndexOf('/');
                string filePath = mPath.Substring(0, lastpos);
                lastpos = filePath.LastIndexOf('/');
                string filePath1 = filePath.Substring(0, lastpos);
                lastpos = filePath1.LastIndexOf('/');
                string filePath2 = filePath.Substring(0, lastpos);
                mfilePath = filePath2 + "/Data/";
                editorPathSet = true;
            }

        }

        if (!editorPathSet)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                mfilePath = mAndroidPath;
            }
            else
            {
                mfilePath = mPath;
            }
        }

        SingletonM<ResourceManager>.instance.LoadText(mfilePath + fileName, (csvString) =>
            {
                // A null text gives default(T) to the callback and skips deserializing.
                if (csvString == null)
                {
                    if (onData != null)
                        onData(default(T));
                    return;
                }

                T retData = SerializeUtil.XMLDesialize<T>(csvString);
                if (onData != null)
                    onData(retData);
            });
    }

    /// <summary>
    /// The loaded text goes to CSVHelper without a check, and onData is called without a null
    /// check.
    /// </summary>
    public static void LoadLocalCSVData(string fileName, Action<CSVHelper> onData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mfilePath = mAndroidPath;
        }
        else
        {
            mfilePath = mPath;
        }

        SingletonM<ResourceManager>.instance.LoadText(mfilePath + fileName, (csvString) =>
        {
            onData(new CSVHelper(csvString));
        });
    }
}
