/*
 * Runs a tile-swap puzzle on up to 16 slot objects named 1 to 16. Each slot has children named by
 * piece numbers, and numbN records which piece slot N shows, starting with piece N. Click selects
 * a slot with an outline, deselects it on a second click, or swaps the pieces of the selected and
 * clicked slots, then redraws both and checks. check compares every slot with the answers parsed
 * from ansStr, where 0 means any piece, and calls onOpen when all match and GetCanOp allows.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 拼图op
/// </summary>
public class pingtuOP : baseGuizi
{
	/// <summary>
	/// Required piece per slot, index 0 for slot 1; filled in Start.
	/// </summary>
	public ArrayList ansArray = new ArrayList();
	Transform click_btn;
	bool isOver;
	int maxBtn = 16;
	Transform btn1, btn2, btn3, btn4, btn5, btn6, btn7, btn8, btn9, btn10, btn11, btn12, btn13, btn14, btn15, btn16;

	/// <summary>
	/// Slot chosen by the first click, or null when none is selected.
	/// </summary>
	public GameObject seleOBJ;

	/// <summary>
	/// Piece number currently shown by each slot.
	/// </summary>
	int numb1, numb2, numb3, numb4, numb5, numb6, numb7, numb8, numb9, numb10, numb11, numb12, numb13, numb14, numb15, numb16;

	public string ansStr;

	/// <summary>
	/// Parses the comma-separated answers into exactly maxBtn ints, padding with 0: "3,0,7" with
	/// maxBtn 16 gives 3, 0, 7 and thirteen zeros. Entries past maxBtn are ignored, and an empty or
	/// non-numeric entry makes int.Parse throw.
	/// </summary>
	internal static void ReadAnswers(ArrayList ansArray, string ansStr, int maxBtn)
	{
		string[] strlist = ansStr.Split(',');
		for (int i = 0; i < maxBtn; i++)
		{
			if (i < strlist.Length)
			{
				ansArray.Add(int.Parse(strlist[i]));
			}
			else
			{
				ansArray.Add(0);
			}
		}
	}

	void Start()
	{
		// Answers are read before any check can run, and the piece numbers are set before the
		// children are drawn below.
		ReadAnswers(ansArray, ansStr, maxBtn);
		numb1 = 1;
		numb2 = 2;
		numb3 = 3;
		numb4 = 4;
		numb5 = 5;
		numb6 = 6;
		numb7 = 7;
		numb8 = 8;
		numb9 = 9;
		numb10 = 10;
		numb11 = 11;
		numb12 = 12;
		numb13 = 13;
		numb14 = 14;
		numb15 = 15;
		numb16 = 16;

		btn1 = transform.Find("1");
		btn2 = transform.Find("2");
		btn3 = transform.Find("3");
		btn4 = transform.Find("4");
		btn5 = transform.Find("5");
		btn6 = transform.Find("6");
		btn7 = transform.Find("7");
		btn8 = transform.Find("8");
		btn9 = transform.Find("9");
		btn10 = transform.Find("10");
		btn11 = transform.Find("11");
		btn12 = transform.Find("12");
		btn13 = transform.Find("13");
		btn14 = transform.Find("14");
		btn15 = transform.Find("15");
		btn16 = transform.Find("16");
		if (btn1)
		{
			NewEventInterface.AddOnEvent(btn1, Click);
		}
		if (btn2)
		{
			NewEventInterface.AddOnEvent(btn2, Click);
		}
		if (btn3)
		{
			NewEventInterface.AddOnEvent(btn3, Click);
		}
		if (btn4)
		{
			NewEventInterface.AddOnEvent(btn4, Click);
		}
		if (btn5)
		{
			NewEventInterface.AddOnEvent(btn5, Click);
		}
		if (btn6)
		{
			NewEventInterface.AddOnEvent(btn6, Click);
		}
		if (btn7)
		{
			NewEventInterface.AddOnEvent(btn7, Click);
		}
		if (btn8)
		{
			NewEventInterface.AddOnEvent(btn8, Click);
		}
		if (btn9)
		{
			NewEventInterface.AddOnEvent(btn9, Click);
		}
		if (btn10)
		{
			NewEventInterface.AddOnEvent(btn10, Click);
		}
		if (btn11)
		{
			NewEventInterface.AddOnEvent(btn11, Click);
		}
		if (btn12)
		{
			NewEventInterface.AddOnEvent(btn12, Click);
		}
		if (btn13)
		{
			NewEventInterface.AddOnEvent(btn13, Click);
		}
		if (btn14)
		{
			NewEventInterface.AddOnEvent(btn14, Click);
		}
		if (btn15)
		{
			NewEventInterface.AddOnEvent(btn15, Click);
		}
		if (btn16)
		{
			NewEventInterface.AddOnEvent(btn16, Click);
		}

		// Draws every child, so each child's own children need _2dxFX_Outline and Image
		// components; children not named 1 to 16 only have their children hidden.
		for (int i = 0; i < transform.childCount; i++)
		{
			initBtnNumb(transform.GetChild(i).gameObject);
		}

	}
	void OpenBox()
	{
		// SendMessage calls methods named open on the components of this object's grandparent.
		transform.parent.parent.SendMessage("open");
	}

	public void Click(Transform tr)
	{
		GameObject go = tr.gameObject;
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		// Three cases: clicking the selected slot again deselects it, a click with nothing
		// selected selects it, and any other click swaps.
		if (seleOBJ == go)
		{
			seleOBJ = null;
			hideOutLine(go);
		}
		else if (seleOBJ == null)
		{
			seleOBJ = go;
			showOutLin(go);
		}
		else
		{
			// Slot names are parsed as ints to look up their pieces. Example: with slot 2 selected
			// holding piece 2 and slot 5 clicked holding piece 5, slot 2 gets 5 and slot 5 gets 2.
			// Redrawing both through init also removes the selection outline.
			int seleNumb = GetNumb(int.Parse(seleOBJ.name));
			int newSeleNumb = GetNumb(int.Parse(go.name));
			SetNumb(seleOBJ, newSeleNumb);
			SetNumb(go, seleNumb);
			initBtnNumb(go);
			initBtnNumb(seleOBJ);
			seleOBJ = null;
			check();
		}
	}
	void SetNumb(GameObject go, int nmb)
	{
		switch (go.name)
		{
			case "1":
				numb1 = nmb;
				break;
			case "2":
				numb2 = nmb;
				break;
			case "3":
				numb3 = nmb;
				break;
			case "4":
				numb4 = nmb;
				break;
			case "5":
				numb5 = nmb;
				break;
			case "6":
				numb6 = nmb;
				break;
			case "7":
				numb7 = nmb;
				break;
			case "8":
				numb8 = nmb;
				break;
			case "9":
				numb9 = nmb;
				break;
			case "10":
				numb10 = nmb;
				break;
			case "11":
				numb11 = nmb;
				break;
			case "12":
				numb12 = nmb;
				break;
			case "13":
				numb13 = nmb;
				break;
			case "14":
				numb14 = nmb;
				break;
			case "15":
				numb15 = nmb;
				break;
			case "16":
				numb16 = nmb;
				break;
		}
	}
	/// <summary>
	/// Returns the piece in the given slot number, or 0 for a number outside 1 to 16.
	/// </summary>
	int GetNumb(int numb)
	{
		switch (numb)
		{
			case 1:
				return numb1;
			case 2:
				return numb2;
			case 3:
				return numb3;
			case 4:
				return numb4;
			case 5:
				return numb5;
			case 6:
				return numb6;
			case 7:
				return numb7;
			case 8:
				return numb8;
			case 9:
				return numb9;
			case 10:
				return numb10;
			case 11:
				return numb11;
			case 12:
				return numb12;
			case 13:
				return numb13;
			case 14:
				return numb14;
			case 15:
				return numb15;
			case 16:
				return numb16;
		}
		return 0;
	}
	void check()
	{
		// Each test uses numbN itself as the target when the answer is 0, so zero entries always
		// pass and only nonzero answers must match their slot's piece.
		if (numb1 == (((int)ansArray[0] == 0) ? numb1 : (int)ansArray[0]))
		{
			if (numb2 == (((int)ansArray[1] == 0) ? numb2 : (int)ansArray[1]))
			{
				if (numb3 == (((int)ansArray[2] == 0) ? numb3 : (int)ansArray[2]))
				{
					if (numb4 == (((int)ansArray[3] == 0) ? numb4 : (int)ansArray[3]))
					{
						if (numb5 == (((int)ansArray[4] == 0) ? numb5 : (int)ansArray[4]))
						{
							if (numb6 == (((int)ansArray[5] == 0) ? numb6 : (int)ansArray[5]))
							{
								if (numb7 == (((int)ansArray[6] == 0) ? numb7 : (int)ansArray[6]))
								{
									if (numb8 == (((int)ansArray[7] == 0) ? numb8 : (int)ansArray[7]))
									{
										if (numb9 == (((int)ansArray[8] == 0) ? numb9 : (int)ansArray[8]))
										{
											if (numb10 == (((int)ansArray[9] == 0) ? numb10 : (int)ansArray[9]))
											{
												if (numb11 == (((int)ansArray[10] == 0) ? numb11 : (int)ansArray[10]))
												{
													if (numb12 == (((int)ansArray[11] == 0) ? numb12 : (int)ansArray[11]))
													{
														if (numb13 == (((int)ansArray[12] == 0) ? numb13 : (int)ansArray[12]))
														{
															if (numb14 == (((int)ansArray[13] == 0) ? numb14 : (int)ansArray[13]))
															{
																if (numb15 == (((int)ansArray[14] == 0) ? numb15 : (int)ansArray[14]))
																{
																	if (numb16 == (((int)ansArray[15] == 0) ? numb16 : (int)ansArray[15]))
																	{
																		if (GetCanOp())
																		{
																			onOpen();
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	void hideOutLine(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			// Clearing the material as well as disabling the outline puts each piece image back on
			// the default UI material.
			go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
			go.transform.GetChild(i).GetComponent<Image>().material = null;
		}
	}
	void showOutLin(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			// Only the outline component is enabled; init or hideOutLine turns it off again.
			go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
		}
	}
	void initBtnNumb(GameObject go)
	{
		// All pieces in the slot are hidden first, then only the one named by the slot's current
		// piece number is shown. The slot needs a child named for every piece that can reach it,
		// or Find returns null.
		init(go);
		switch (go.name)
		{
			case "1":
				go.transform.Find(numb1.ToString()).gameObject.SetActive(true);
				break;
			case "2":
				go.transform.Find(numb2.ToString()).gameObject.SetActive(true);
				break;
			case "3":
				go.transform.Find(numb3.ToString()).gameObject.SetActive(true);
				break;
			case "4":
				go.transform.Find(numb4.ToString()).gameObject.SetActive(true);
				break;
			case "5":
				go.transform.Find(numb5.ToString()).gameObject.SetActive(true);
				break;
			case "6":
				go.transform.Find(numb6.ToString()).gameObject.SetActive(true);
				break;
			case "7":
				go.transform.Find(numb7.ToString()).gameObject.SetActive(true);
				break;
			case "8":
				go.transform.Find(numb8.ToString()).gameObject.SetActive(true);
				break;
			case "9":
				go.transform.Find(numb9.ToString()).gameObject.SetActive(true);
				break;
			case "10":
				go.transform.Find(numb10.ToString()).gameObject.SetActive(true);
				break;
			case "11":
				go.transform.Find(numb11.ToString()).gameObject.SetActive(true);
				break;
			case "12":
				go.transform.Find(numb12.ToString()).gameObject.SetActive(true);
				break;
			case "13":
				go.transform.Find(numb13.ToString()).gameObject.SetActive(true);
				break;
			case "14":
				go.transform.Find(numb14.ToString()).gameObject.SetActive(true);
				break;
			case "15":
				go.transform.Find(numb15.ToString()).gameObject.SetActive(true);
				break;
			case "16":
				go.transform.Find(numb16.ToString()).gameObject.SetActive(true);
				break;
		}
	}
	void init(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			go.transform.GetChild(i).gameObject.SetActive(false);
			go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
			go.transform.GetChild(i).GetComponent<Image>().material = null;
		}
	}
	void Update()
	{

	}
}
