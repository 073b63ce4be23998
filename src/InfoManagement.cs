/*
 * Base class for save modules. Each module has a name, a file path under the persistent data
 * folder, and a dirty flag. Save writes the module's GetData dictionary as one JSON string under
 * the key "data" through ES2Writer. Load reads that string back into SetData, and calls Init when
 * the file is missing or reading throws. Subclasses override GetData, SetData and Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class InfoManagement
{
    protected string m_name;
    protected string m_path;

    public bool isNeedSave = false;                 //세이브가 필요한가

    protected int version = 1;                      //버전

    //[Json 파일 관련 2018.07.12 추가]
    protected Dictionary<string, object> m_jsonData = new Dictionary<string, object>();

    public InfoManagement(string _filename)
    {
        m_name = _filename;

        // The file takes the module's name with a .bytes extension, and the query part carries
        // encryption settings for the ES2 calls.
        m_path = string.Format("{0}/{1}.bytes?encrypt=true&password=SAVE_FILE_PASSWORD", Application.persistentDataPath, _filename);
    }

    /// <summary>
    /// Name
    /// </summary>
    public string getName
    {
        get
        {
            return m_name;
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public virtual void Init()
    {
        
    }

    public virtual void Save()
    {
        // Clearing the flag here means CheckSave skips this module until something sets isNeedSave
        // again.
        isNeedSave = false;
        Save(m_path);
    }
    public virtual bool Save(string _path)
    {
        try
        {
            using (ES2Writer _writer = ES2Writer.Create(_path))
            {
                Write(_writer);
               
                _writer.Save(false);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(_path + "[ save failed : " + e.ToString());
            return false;
        }
        return true;
    }

    public virtual void Load()
    {
        //-- 파일이 있느냐
        if(false == Load(m_path))
        {
            // A missing or unreadable file leaves the module on its Init values.
            Init();
        }
    }
    public virtual bool Load(string _path)
    {
        //-- 파일이 있느냐

        if (!ES2.Exists(_path))
        {
            return false;
        }

        try
        {
            using (ES2Reader _reader = ES2Reader.Create(_path))
            {
                Read(_reader);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("[ load failed : " + e.ToString());
            return false;
        }


        return true;
    }

    protected virtual void Write(ES2Writer writer)
    {
        // The whole module is one JSON string under the single key "data", which Read expects in
        // turn.
        writer.Write<string>( MiniJSON.Json.Serialize(GetData()),"data");
    }

    protected virtual void Read(ES2Reader reader)
    {
        string _readData = reader.Read<string>("data");
        SetData((Dictionary<string,object>)MiniJSON.Json.Deserialize(_readData));
    }

    public virtual Dictionary<string, object> GetData()
    {
        return m_jsonData;
    }

    public virtual void SetData(Dictionary<string, object> _data)
    {

    }
    
}
