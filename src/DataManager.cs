/*
 * Manages the save files in Application.persistentDataPath from the editor side. It creates
 * default map-progress and coin files, deletes them, unlocks every map and level in the saved
 * progress, and copies either file into the project's Resources/Data folder. The create methods
 * write through Ultis.SaveData only when the file is absent, so they leave an existing save alone.
 * OpenFullMap reads, edits and rewrites DataMap.json in place.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public int numOfLevel = 8;
    public int numOfMap = 5;
    public int coinStart = 1000;

    public void DeleteDataMap()
    {
        if (File.Exists(Application.persistentDataPath + "/DataMap.json"))
        {
            Application.OpenURL(Application.persistentDataPath);
            File.Delete(Application.persistentDataPath + "/DataMap.json");
            Debug.Log("Deleted file DataMap.json");
        }
        else
        {
            Debug.Log("File Not Found :DataMap.json");
        }
    }
    public void DeleteDataCoin()
    {
        if (File.Exists(Application.persistentDataPath + "/DataCoin.json"))
        {
            Application.OpenURL(Application.persistentDataPath);
            File.Delete(Application.persistentDataPath + "/DataCoin.json");
            Debug.Log("Deleted file DataCoin.json");
        }
        else
        {
            Debug.Log("File Not Found :DataCoin.json");
        }
    }
    public void CreateDataMap()
    {
        if (!File.Exists(Application.persistentDataPath + "/DataMap.json"))
        {
            List<DataLevel> mLevel = new List<DataLevel>();

            // Every level starts with status 0, and only the first is then set to 1. With
            // numOfLevel 8 that gives levels 0 to 7, with level 0 alone open.
            for (int i = 0; i < numOfLevel; i++)
            {
                mLevel.Add(new DataLevel(i, 0, 0, 0f));
            }

            mLevel[0].status = 1;

            List<DataMap> mMap = new List<DataMap>();
            for (int i = 0; i < numOfMap; i++)
            {
                // Maps are numbered from 1, so numOfMap 5 gives Map1 to Map5. Each map is
                // constructed with the same mLevel list object built above.
                mMap.Add(new DataMap("Map" + (i + 1), 0, mLevel, 1000, 24));
            }

            mMap[0].status = 1;

            DataListMap listMap = new DataListMap(mMap, 1);


            Ultis.SaveData("DataMap.json", listMap, true);
            Application.OpenURL(Application.persistentDataPath);
            Debug.Log("File created DataMap.json");
        }
        else
        {
            Debug.Log("File exited");
        }
    }
    public void CreateDataCoin()
    {
        if (!File.Exists(Application.persistentDataPath + "/DataCoin.json"))
        {
            DataCoin mDataCoin = new DataCoin(coinStart);

            Ultis.SaveData("DataCoin.json", mDataCoin, true);
            Application.OpenURL(Application.persistentDataPath);
            Debug.Log("File created DataCoin.json");
        }
        else
        {
            Debug.Log("File exitedDataCoin.json");
        }
    }
    public void OpenFullMap()
    {
        DataListMap listMaps = null;
        // LoadGameData fills listMaps through the ref argument, and the loop below needs it to
        // hold the loaded list. DataMap.json should therefore exist before this runs.
        Ultis.LoadGameData<DataListMap>("DataMap.json", ref listMaps);
        foreach (DataMap dataMap in listMaps.listDatamap)
        {
            dataMap.status = 1;
            foreach (DataLevel dataLevel in dataMap.dataLevel)
            {
                dataLevel.status = 1;
            }
        }
        Ultis.SaveData("DataMap.json", listMaps, true);
    }

    public void CopyFileMapToResource()
    {

        CopyToResource("DataMap.json");
    }

    public void CopyFileCoinToResource()
    {
        CopyToResource("DataCoin.json");
    }

    private void CopyToResource(string nameFile)
    {
        // File.ReadAllText throws if the persistent file is missing. In the editor,
        // Application.dataPath is the project's Assets folder, so the copy lands as a Resources
        // asset; the target folder must already exist.
        string content = File.ReadAllText(Application.persistentDataPath + "/" + nameFile);
        File.WriteAllText(Application.dataPath + "/GameAdventure/Resources/Data/" + nameFile, content);
    }
}
