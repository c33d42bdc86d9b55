// Stand-in for the Standard Assets Blur image effect (a camera's blur), not Unity's code: it keeps its size; nothing is drawn.
using UnityEngine;

public class Blur : MonoBehaviour
{
    public float blurSize;
}
