using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Every level's board, in play order.
/// </summary>
[Serializable]
public class LevelInfo {
    public List<ChessBoard> boards = new List<ChessBoard>();
}

/// <summary>
/// Reads the level data once; the first instance is kept across scene loads.
/// </summary>
public class LevelManager : MonoBehaviour {
    public static LevelManager Instance;
    public LevelInfo levelInfo;
    void Awake() {
        if (Instance != null) {
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        TextAsset asset = Resources.Load<TextAsset>("Level/LevelInfo");
        levelInfo = (LevelInfo)new XmlSerializer(typeof(LevelInfo)).Deserialize(new StringReader(asset.text));
    }
    /// <summary>
    /// The id of level num, counted from 1.
    /// </summary>
    public string GetName(int num) {
        return levelInfo.boards[num - 1].id;
    }
}
