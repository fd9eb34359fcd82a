/*
 * Specializes TemplateDict for OfflineCoin rows with int keys, adding no members.
 */
using UnityEngine;


public class OfflineCoinData : TemplateDict<int, OfflineCoin>
{
}
