/*
 * Holds one shared instance with a prefab path string and a root GameObject for each sub menu, all
 * set in the inspector. The class has no logic beyond registering itself. Awake publishes the
 * instance and OnDestroy clears it, so Instance is null before Awake and after destruction. A
 * second instance's Awake replaces the first.
 */
using UnityEngine;

/// <summary>子メニュープレハブ類管理</summary>
public class SubMenuPrefabs : MonoBehaviour
{
    private static SubMenuPrefabs _instance;

    public static SubMenuPrefabs Instance
    {
        get { return _instance; }
        private set { _instance = value; }
    }

    /// <summary>
    /// Each menu has a path and root pair; this class itself never loads the path or touches the
    /// root.
    /// </summary>
    public string alchemyPotPrefabPath;

    public GameObject alchemyPotRoot;

    public string bankPrefabPath;

    public GameObject bankRoot;

    public string battleLoadNameRegiPrefabPath;

    public GameObject battleLoadNameRegiRoot;

    public string battleLoadReceptionPrefabPath;

    public GameObject battleLoadReceptionRoot;

    public string churchPrefabPath;

    public GameObject churchRoot;

    public string coinPrefabPath;

    public GameObject coinRoot;

    public string guiMapPrefabPath;

    public GameObject guiMapRoot;

    public string innPrefabPath;

    public GameObject innRoot;

    public string recordOfBattlePrefabPath;

    public GameObject recordOfBattleRoot;

    public string select3overPrefabPath;

    public GameObject select3overRoot;

    public string shopPrefabPath;

    public GameObject shopRoot;

    public string tutorialPrefabPath;

    public GameObject tutorialRoot;

    public string morryMemoPrefabPath;

    public GameObject morryMemoRoot;

    public string endingSavePrefabPath;

    public GameObject endingSaveRoot;

    public string staffRollPrefabPath;

    public GameObject staffRollRoot;

    //-------------
    // MonoBehaviour

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        // Clears the shared reference without checking whether it still points to this object.
        Instance = null;
    }
}
