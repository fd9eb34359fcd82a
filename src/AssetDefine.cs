using UnityEngine;
/// <summary>
/// Asset define.
/// 资源配置
/// </summary>
public class AssetDefine {
    public static string AssetDataLoadPrefix = "Assets/";
	public static string AssetDataPath = "Assets/Resources/";
	public static string AssetDataPrefix = "AssetData/";
};
