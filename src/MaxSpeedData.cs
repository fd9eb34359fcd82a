/*
 * Specializes TemplateDict for MaxSpeed rows with int keys, adding no members.
 */
using UnityEngine;


public class MaxSpeedData : TemplateDict<int, MaxSpeed>
{
}
