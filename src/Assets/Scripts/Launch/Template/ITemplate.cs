using System.Xml.Serialization;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Schema;

namespace Assets.Scripts.Launch.Template
{
	class ITemplate<T> {
	}
}
