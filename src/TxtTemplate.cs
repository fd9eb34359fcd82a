/*
 * Holds one Key/Value string pair that Unity can serialize, keyed by Key through GetKey; GetKey
 * and Init are virtual, so subclasses can change the key or add setup.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Xml.Schema;

/// <summary>
/// 文本对象
/// </summary>
[Serializable]
public class TxtTemplate : ITemplate<string>
{
	[SerializeField]
	string _Key;
	public string Key {
		get {
			return _Key;
		}
		set {
			_Key = value;
		}
	}
	[SerializeField]
	string _Value;
	public string Value {
		get {
			return _Value;
		}
		set {
			_Value = value;
		}
	}
    public virtual string GetKey()
    {
        return _Key;
    }
	public virtual void Init()
	{

	}
}
