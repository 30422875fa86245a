// Stand-in for the VideoTexture_Lite intro video component: there is no video here, only a
// component that can be disabled.
using UnityEngine;

public class VideoTexture_Lite : MonoBehaviour { }
