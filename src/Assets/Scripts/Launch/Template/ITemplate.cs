/*
 * Defines template rows with a lookup key and setup hook; the global using exposes this namespace
 * project-wide.
 */
global using Assets.Scripts.Launch.Template;
using System.Xml.Serialization;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Schema;

namespace Assets.Scripts.Launch.Template
{
	public interface ITemplate<T> {
		T GetKey();
		void Init();
	}
}
