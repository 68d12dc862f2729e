using UnityEngine;

/// <summary>The character customising button's script; ReClothes only holds a reference to it.</summary>
public class CustomCharater : MonoBehaviour
{
}
