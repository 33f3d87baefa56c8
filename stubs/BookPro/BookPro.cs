// Stand-in for Book - Page Curl Pro (page-curl book asset): BookPro, the book, with the paper shown.
// Nothing is drawn or flipped.
using UnityEngine;

public class BookPro : MonoBehaviour
{
	public int currentPaper;
}
