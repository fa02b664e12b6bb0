using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class Ultis
{
    /// <summary>
    /// Writes data as JSON to persistentDataPath/fileName.
    /// </summary>
    public static void SaveData<T>(string fileName, T data, bool prettyPrint)
    {
        File.WriteAllText(Application.persistentDataPath + "/" + fileName, JsonUtility.ToJson(data, prettyPrint));
    }

    /// <summary>
    /// Leaves data as it was when the file is missing.
    /// </summary>
    public static void LoadGameData<T>(string fileName, ref T data)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(path))
        {
            data = JsonUtility.FromJson<T>(File.ReadAllText(path));
        }
    }

    public static int ConvertStringToInt(string value)
    {
        return int.Parse(value);
    }

    public static IEnumerator WaitForSecondsThenExecute(Action method, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        method();
    }
}
