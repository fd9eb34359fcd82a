/*
 * Holds one resistance-upgrade row read from XML as a Property element with Level, Value and Cost
 * attributes, each wrapping a Unity-serialized field; GetKey returns Level and Init does nothing.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[XmlType("Property")]
public class Resistance : ITemplate<int>
{
	[SerializeField]
	int _Level;
	[SerializeField]
	int _Value;
	[SerializeField]
	int _Cost;

[XmlAttribute("Level")]
public int Level
{
	set{_Level = value;}
	get{return _Level;}
}


[XmlAttribute("Value")]
public int Value
{
	set{_Value = value;}
	get{return _Value;}
}


[XmlAttribute("Cost")]
public int Cost
{
	set{_Cost = value;}
	get{return _Cost;}
}

   public int GetKey()
   {
	   return Level;
   }
 
   public void Init()
   {

   }
}
