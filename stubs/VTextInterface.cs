// Stand-in for the 3D-text asset's VTextInterface: holds the text it would render, for the host to print.
using UnityEngine;

public class VTextInterface : MonoBehaviour
{
    public string RenderText = "";
}
