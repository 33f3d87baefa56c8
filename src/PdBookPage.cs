/*
 * BookClickR and BookClickL set AutoFlip's PageFlipTime from BookPro's currentPaper: 0 at paper 0
 * for the right click or at papers 1 and 2 for the left click, and 0.5 otherwise.
 */
using UnityEngine;

public class PdBookPage : MonoBehaviour
{
    public void BookClickR() 
    {
        if (GetComponent<BookPro>().currentPaper == 0)
        {
            GetComponent<AutoFlip>().PageFlipTime = 0;
            return;
        }
        GetComponent<AutoFlip>().PageFlipTime = 0.5f;
    }
    
    public void BookClickL() 
    {
        //这里需要判断 前两页应该不存在 如果是前两页则翻页应当为0
        if (GetComponent<BookPro>().currentPaper == 2 || GetComponent<BookPro>().currentPaper==1)
        {
            GetComponent<AutoFlip>().PageFlipTime = 0;
        }
        else 
        {
            GetComponent<AutoFlip>().PageFlipTime = 0.5f;
        }
    }
    
    
}
