using System.IO;
using UnityEngine;

public class ConfigDataControl : MonoBehaviour
{
    //文件夹路径
    public string s;
    //文件路径
    public string cs;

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
        // This returns null when the folder or file is missing, so callers must fall back to
        // defaults.
        if (Directory.Exists(s) && File.Exists(cs))//如果文件夹和文件存在的话
        {
            FileStream fileStream = new FileStream(cs, FileMode.Open);//打开文件
            int length = (int)fileStream.Length;
            byte[] bs = new byte[length];
            int r = fileStream.Read(bs, 0, length);
            // The shadowed local s holds the JSON text; the folder path is still this.s.
            string s = System.Text.Encoding.UTF8.GetString(bs);
            fileStream.Close();
            fileStream.Dispose();
            ConfigData configData= JsonUtility.FromJson<ConfigData>(s);
            return configData;
        }
        return null;
    }

    //写
    public void WriteConfig(ConfigData _configData)
    {
        string s =JsonUtility.ToJson(_configData);
        // The file is written with Encoding.Default but read back as UTF8, so the output matches
        // only where the default encoding is UTF-8.
        byte[] bs = System.Text.Encoding.Default.GetBytes(s);

        // Both branches overwrite the file through File.Create; the first also creates the folder.
        if (!Directory.Exists(this.s))//如果文件夹不存在的话
        {
            DirectoryInfo directoryInfo = Directory.CreateDirectory(this.s);
            FileStream fileStream = File.Create(this.cs);
            fileStream.Write(bs, 0, bs.Length);
            fileStream.Close();
            fileStream.Dispose();
        }
        else
        {
            FileStream fileStream = File.Create(this.cs);
            fileStream.Write(bs, 0, bs.Length);
            fileStream.Close();
            fileStream.Dispose();
        }

    }
}

//配置数据
public class ConfigData
{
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
