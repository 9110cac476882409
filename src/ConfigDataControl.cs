/*
 * Stores a ConfigData record as JSON at filePath, using folderPath only to check for or create the
 * directory. ReadConfig returns null when either the folder or the file is missing, so callers
 * must handle a first run. WriteConfig creates the folder if needed and replaces the file's
 * contents.
 */
using System.IO;
using UnityEngine;

public class ConfigDataControl : MonoBehaviour
{
    //文件夹路径
    public string folderPath;
    //文件路径
    public string filePath;

    //保存时用的
    private ConfigData configData = new ConfigData();
    //读取时用的
    private ConfigData configData_1 = new ConfigData();

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    //读取配置文件
    public ConfigData ReadConfig()
    {
        if (Directory.Exists(folderPath) && File.Exists(filePath))//如果文件夹和文件存在的话
        {
            FileStream fileStream = new FileStream(filePath, FileMode.Open);//打开文件
            // The whole file is read into a single buffer sized from its length.
            int length = (int)fileStream.Length;
            byte[] bs = new byte[length];
            _ = fileStream.Read(bs, 0, length);
            string json = System.Text.Encoding.UTF8.GetString(bs);
            fileStream.Close();
            fileStream.Dispose();
            // JsonUtility fills the fields present in the JSON, and any missing ones keep their
            // defaults.
            return JsonUtility.FromJson<ConfigData>(json);
        }
        return null;
    }

    //写
    public void WriteConfig(ConfigData _configData)
    {
        string json =JsonUtility.ToJson(_configData);
        byte[] bs = System.Text.Encoding.Default.GetBytes(json);

        if (!Directory.Exists(folderPath))//如果文件夹不存在的话
        {
            Directory.CreateDirectory(folderPath);
            // File.Create truncates an existing file, so every write replaces the previous
            // settings entirely.
            FileStream fileStream = File.Create(filePath);
            fileStream.Write(bs, 0, bs.Length);
            fileStream.Close();
            fileStream.Dispose();
        }
        else
        {
            FileStream fileStream = File.Create(filePath);
            fileStream.Write(bs, 0, bs.Length);
            fileStream.Close();
            fileStream.Dispose();
        }

    }
}

//配置数据
public class ConfigData
{
    /// <summary>
    /// These field names are the JSON keys, so renaming one makes older files load that value as
    /// its default.
    /// </summary>
    public int topScore;
    public float resolution;
    public float shadown;
    public float anti;
    public float fpsLock;
    public bool isShowFPS;
    public bool dieParticle;
    public bool BGM;
    public bool soundEffect;
    public bool voice;
}
