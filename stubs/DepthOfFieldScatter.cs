// Stand-in for a depth of field image effect (renderer work, not rebuilt here): a plain script
// whose enabled flag is its whole surface.
using UnityEngine;

public class DepthOfFieldScatter : MonoBehaviour { }
