/*
 * Serializable data for map progress and coins, nested as a list of maps that each hold a list of
 * levels; star totals are summed bottom-up, with GetAllStar adding each map's GetStar, which adds
 * each level's star.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class DataListMap {
    public int currentMapPlaying = 1;
    /// <summary>
    /// Not set by the constructor, so it stays 0 until assigned.
    /// </summary>
    public int currentStage = 0;
    public List<DataMap> listDatamap;

    public DataListMap(List<DataMap> listDatamap, int currentMapPlaying = 1) {
        this.currentMapPlaying = currentMapPlaying;
        this.listDatamap = listDatamap;
    }

    /// <summary>
    /// For example, maps whose levels hold stars 3, 2 and 1 give 6; an empty list gives 0.
    /// </summary>
    public int GetAllStar() {
        int result = 0;
        for (int i = 0; i < listDatamap.Count; i++) {
            result += listDatamap[i].GetStar();
        }
        return result;
    }
}

[System.Serializable]
public class DataMap {
    public string nameMap;
    public bool isCompleted;
    public int status;
    public int cost;
    public int target;
    public List<DataLevel> dataLevel;

    /// <summary>
    /// isCompleted is not set here and stays false.
    /// </summary>
    public DataMap(string nameMap, int status, List<DataLevel> dataLevel, int cost = 1000, int target = 24) {
        this.nameMap = nameMap;
        this.status = status;
        this.cost = cost;
        this.target = target;
        this.dataLevel = dataLevel;
    }

    /// <summary>
    /// A null dataLevel throws when Count is read.
    /// </summary>
    public int GetStar() {
        int result = 0;
        for (int i = 0; i <dataLevel.Count; i++) {
            result += dataLevel[i].star;
        }
        return result;
    }
}

[System.Serializable]
public class DataLevel {
    public int id;
    public int star;
    public int status;
    public float time;

    public DataLevel(int id, int star, int status, float time = 0) {
        this.id = id;
        this.star = star;
        this.status = status;
        this.time = time;
    }
}

[System.Serializable]
public class DataCoin {
    public int count;
    public DataCoin(int count) {
        this.count = count;
    }
}
