// Stands in for 2D Toolkit's tk2dUILayout (a UI layout box): the component that marks a layout.
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
}
