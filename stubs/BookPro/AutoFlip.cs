// Stand-in for Book - Page Curl Pro (page-curl book asset): AutoFlip, which flips the book's pages; the
// game only sets how long a flip takes.
using UnityEngine;

public class AutoFlip : MonoBehaviour
{
	public float PageFlipTime;
}
