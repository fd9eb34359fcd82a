/*
 * Specializes TemplateDict for Resistance rows with int keys, adding no members.
 */
using UnityEngine;


public class ResistanceData : TemplateDict<int, Resistance>
{
}
