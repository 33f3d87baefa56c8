/*
 * Runs a rotation puzzle: up to six child pieces named 1 to 6 each turn by jiaodu degrees per
 * click, and star1 to star6 count each piece's steps. After each click, check compares the first
 * btnCount counters with the targets a1 to a6; on a match, success calls onOpen once through the
 * base class. The child rstartBtn resets every counter and turns the pieces back to 0.
 */
using UnityEngine;
using DG.Tweening;
public class pic_ro_g1 : baseGuizi
{
	/// <summary>
	/// How many pieces check compares, from 1 to 6; any other value never matches.
	/// </summary>
	public int btnCount;
    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform rstartBtn;//重新开始
    /// <summary>
    /// Step counts per piece, set in the inspector as the starting turn; they hold steps, not
    /// degrees.
    /// </summary>
    public int star1 =0;
    public int star2 = 0;
    public int star3 = 0;
    public int star4 = 0;
    public int star5 = 0;
    public int star6 = 0;
    /// <summary>
    /// Target step counts; only values the wrap in Click leaves can be reached, e.g. 0 to 3 when
    /// jiaodu is 90.
    /// </summary>
    public int a1 =0;
    public int a2 = 0;
    public int a3 = 0;
    public int a4 = 0;
    public int a5 = 0;
    public int a6 = 0;
    bool isOver;
	/// <summary>
	/// Degrees per click; its sign sets the turning direction.
	/// </summary>
	public float jiaodu;
	void Start()
	{
	 btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
		btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        rstartBtn = transform.Find("rstartBtn");
        NewEventInterface.AddOnEvent(rstartBtn, Click1);
        // Missing pieces are skipped, so a puzzle may use fewer than six.
        if (btn1)
        NewEventInterface.AddOnEvent(btn1, Click);
				 if (btn2)
        NewEventInterface.AddOnEvent(btn2, Click);
				 if (btn3)
        NewEventInterface.AddOnEvent(btn3, Click);
				 if (btn4)
        NewEventInterface.AddOnEvent(btn4, Click);
				 if (btn5)
        NewEventInterface.AddOnEvent(btn5, Click);
				 if (btn6)
        NewEventInterface.AddOnEvent(btn6, Click);
		// Applies the starting counts at once, with no tween and no check, so a start that already
		// matches the targets counts only after a click.
		init();
	}
	void Click1(Transform tr)
	{
	 audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
	// The restart button tips to 30 degrees and turns back once that tween is killed.
	tr.transform.DOLocalRotate(new Vector3(0,0,30),0.2f).OnKill(
	()=>{
	
	tr.transform.DOLocalRotate(new Vector3(0,0,0),0.2f);
	}
	);
	  // Every counter and every piece found in Start is reset.
	  star1 = 0;
      star2 = 0;
     star3 = 0;
      star4 = 0;
      star5 = 0;
      star6 = 0;
       if (btn1)
       btn1.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        if (btn2)
        btn2.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        if (btn3)
        btn3.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        if (btn4)
        btn4.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        if (btn5)
        btn5.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        if (btn6)
        btn6.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
	}
	/// <summary>
	/// Sets each present piece's rotation straight to its count times jiaodu; e.g. star2 of 2 with
	/// jiaodu 90 gives 180 degrees.
	/// </summary>
	void init()
    {
        if (btn1)
        {
            btn1.transform.localRotation = Quaternion.Euler(0, 0, star1 * jiaodu);
        }
        if (btn2)
        {
            btn2.transform.localRotation = Quaternion.Euler(0, 0, star2 * jiaodu);
        }
        if (btn3)
        {
            btn3.transform.localRotation = Quaternion.Euler(0, 0, star3 * jiaodu);
        }
         if (btn4)
        {
            btn4.transform.localRotation = Quaternion.Euler(0, 0, star4 * jiaodu);
        }
         if (btn5)
        {
            btn5.transform.localRotation = Quaternion.Euler(0, 0, star5 * jiaodu);
        }
         if (btn6)
        {
            btn6.transform.localRotation = Quaternion.Euler(0, 0, star6 * jiaodu);
        }
    }
    public void Click(Transform tr)
    {
        // After a solve, clicks on pieces are ignored.
        if (isOver)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {


            star1++;
			// Wraps the count to 0 once the angle reaches a full turn either way: with jiaodu 90,
			// clicks give 90, 180 and 270, then 360 becomes 0 and the piece tweens back to 0.
			if(star1*jiaodu>=360 || star1*jiaodu<=-360){
				star1=0;
				}
            tr.DOLocalRotate(new Vector3(0,0,star1* jiaodu),0.2f);
        }
        else if (tr == btn2)
        {
            star2++;
			if(star2*jiaodu>=360 || star2*jiaodu<=-360){
				star2=0;
				}
            tr.DOLocalRotate(new Vector3(0, 0, star2 *jiaodu), 0.2f);
        }
        else if (tr == btn3)
        {
            star3++;
			if(star3*jiaodu>=360 || star3*jiaodu<=-360){
				star3=0;
				}
            tr.DOLocalRotate(new Vector3(0, 0, star3 * jiaodu), 0.2f);
        }
		else if (tr == btn4)
        {
            star4++;
			if(star4*jiaodu>=360 || star4*jiaodu<=-360){
				star4=0;
				}
            tr.DOLocalRotate(new Vector3(0, 0, star4 * jiaodu), 0.2f);
        }
		    else if (tr == btn5)
        {
            star5++;
			if(star5*jiaodu>=360 || star5*jiaodu<=-360){
				star5=0;
				}
            tr.DOLocalRotate(new Vector3(0, 0, star5 * jiaodu), 0.2f);
        }
		    else if (tr == btn6)
        {
            star6++;
			if(star6*jiaodu>=360 || star6*jiaodu<=-360){
				star6=0;
				}
            tr.DOLocalRotate(new Vector3(0, 0, star6 * jiaodu), 0.2f);
        }
        // Runs after each click, even when the clicked transform is none of the six pieces.
        check();
    }
    void check()
    {
	// Only pieces up to btnCount are compared; e.g. btnCount 2 ignores star3 to star6.
	if(btnCount==1){
	if (star1 == a1)
        {
            success();
        }

		}
		else 	if(btnCount==2){
	if (star1 == a1 && star2==a2)
        {
            success();
        }
		}
				else 	if(btnCount==3){
	if (star1 == a1 && star2==a2 && star3==a3)
        {
            success();
        }
		}
		else 	if(btnCount==4){
	if (star1 == a1 && star2==a2 && star3==a3 && star4==a4)
        {
            success();
        }
		}
			else 	if(btnCount==5){
	if (star1 == a1 && star2==a2 && star3==a3 && star4==a4 && star5==a5)
        {
            success();
        }
		}
		else 	if(btnCount==6){
	if (star1 == a1 && star2==a2 && star3==a3 && star4==a4 && star5==a5 && star6==a6)
        {
            success();
        }
		}
		
    }
	    void success()
    {
        // isOver is set only when GetCanOp allows, so a match it turns down can call success again
        // on a later matching click.
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
