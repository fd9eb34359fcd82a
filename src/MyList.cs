using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Collections.Generic;

/// <summary>
/// 自定义列表
/// </summary>
/// <typeparam name="T">类型</typeparam>
[System.Serializable]
[XmlRoot("Object")]
public class MyList<T> : List<T>
{
}
