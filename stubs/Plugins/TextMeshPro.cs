// Stand-in for TextMesh Pro: the text component the game writes, and the Extents that src/TMPro names.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text;
	}

	public struct Extents { }
}
