/*
 * Runs a five by five reveal puzzle with seven moves: allBtns are covers and allShows the pictures
 * under them, both indexed row by row. A click costs one move and counts only if the clicked cover
 * touches a revealed cell. It then reveals its picture plus every covered cell with the same
 * picture that sits next to any already revealed cell. When all pictures are visible onOpen runs,
 * and running out of moves first restores the covers and pictures recorded in Start.
 */
using UnityEngine;
using System.Collections.Generic;
public class g19_gride : baseGuizi {
    public Transform[] allBtns;
    public Transform[] allShows;

    public UnityEngine.UI.Text CountText;

    /// <summary>
    /// Initial active states of covers and pictures, captured once in Start and reapplied by
    /// InitGame.
    /// </summary>
    public List<bool> state1 = new List<bool>();
    public List<bool> state2 = new List<bool>();

    /// <summary>
    /// Moves left; each click spends one before any check, even a rejected one.
    /// </summary>
    private int count = 7;
    private int curClickIndex;

    void Start() {
        for (int i = 0; i < allBtns.Length; i++) {
            state1.Add(allBtns[i].gameObject.activeSelf);
            NewEventInterface.AddOnEvent(allBtns[i], Click, i);
        }
        foreach (Transform tr in allShows) {
            state2.Add(tr.gameObject.activeSelf);
        }
        showCount();

    }

    private void showCount() {
        CountText.text = count + "";
    }
    /// <summary>
    /// 检测当前被选中的物体是否可以被选中
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private bool checkSelf(int index) {

        // Counts orthogonal neighbours whose cover is already hidden; cell 7, for example, checks
        // 2, 12, 6 and 8.
        int activeCount = 0;
        int checkIndex;
        //check 5
        checkIndex = index - 5;
        if(checkIndex < 0) {
            print("越界");
        } else {
            activeCount += allBtns[checkIndex].gameObject.activeSelf ? 0 : 1;
        }
        //check 5
        checkIndex = index + 5;
        // Index plus or minus 1 stops at the row ends, so cell 4 and cell 5 are not neighbours.
        if (checkIndex > 24) {
            print("越界");
        } else {
            activeCount += allBtns[checkIndex].gameObject.activeSelf ? 0 : 1;
        }
        //check 1
        checkIndex = index - 1;
        if (checkIndex < 0 || index % 5 == 0) {
            print("越界");
        } else {
            activeCount += allBtns[checkIndex].gameObject.activeSelf ? 0 : 1;
        }
        //check1
        checkIndex = index + 1;
        if (checkIndex > 24 || index % 5 == 4) {
            print("越界");
        } else {
            activeCount += allBtns[checkIndex].gameObject.activeSelf ? 0 : 1;
        }
        // True when at least one neighbour is revealed, so a board with nothing revealed rejects
        // every click.
        return activeCount > 0;
    }
    private bool checkOK() {
        foreach (Transform tr in allShows) {
            if (!tr.gameObject.activeSelf) {
                return false;
            }
        }
        // Completion requires every picture to be visible, not every cover to be hidden.
        return true;
    }
    /// <summary>
    /// 检查一个物体上下左右是否有相同的图片
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private bool checkCanLight(int index) {
        string clickName = allShows[index].name;
        // curClickIndex lets the neighbour checks skip the clicked cell, which is still covered
        // here but already queued by Click.
        curClickIndex = index;
        return checkLink(clickName);
    }
    private bool checkLink(string na) {
        bool canLight = false;
        // One pass over the cells revealed before this click; cells found here are not searched
        // again in the same click.
        for (int i = 0; i < allBtns.Length; i++) {
            if (!allBtns[i].gameObject.activeSelf) {
                if (getRundItem(i, na)) {
                    canLight = true;
                }
            }
        }
        return canLight;
    }
    /// <summary>
    /// 传入下标和图片名称，检测
    /// 上下左右是否有相同图片
    /// 没有返回 0
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    private int checkUp(int index, string _name) {
        int checkIndex = index - 5;
        if (checkIndex < 0) {
            print("越界");
            return 0;
        }
        if (allBtns[checkIndex].gameObject.activeSelf) {
            // A match is queued for reveal; a cell reached from two revealed neighbours is queued
            // twice, which changes nothing.
            if (allShows[checkIndex].name == _name && curClickIndex != checkIndex) {
                allHeidTrs.Add(allBtns[checkIndex]);
                allShowTrs.Add(allShows[checkIndex]);
                return 1;
            }
        }

        return 0;

    }

    private int checkDown(int index, string _name) {
        int checkIndex = index + 5;
        if (checkIndex > 24) {
            print("越界");
            return 0;
        }
        if (allBtns[checkIndex].gameObject.activeSelf) {
            if (allShows[checkIndex].name == _name && curClickIndex != checkIndex) {
                allHeidTrs.Add(allBtns[checkIndex]);
                allShowTrs.Add(allShows[checkIndex]);
                return 1;
            }
        }
        return 0;

    }

    private int checkL(int index, string _name) {
        int checkIndex = index - 1;
        if (checkIndex < 0) {
            print("越界");
            return 0;
        }
        if (allBtns[checkIndex].gameObject.activeSelf) {
            if (allShows[checkIndex].name == _name && curClickIndex != checkIndex) {
                allHeidTrs.Add(allBtns[checkIndex]);
                allShowTrs.Add(allShows[checkIndex]);
                return 1;
            }
        }
        return 0;

    }

    private int checkR(int index, string _name) {
        int checkIndex = index + 1;
        if (checkIndex > 24) {
            print("越界");
            return 0;

        }
        if (allBtns[checkIndex].gameObject.activeSelf) {
            if (allShows[checkIndex].name == _name && curClickIndex != checkIndex) {
                allHeidTrs.Add(allBtns[checkIndex]);
                allShowTrs.Add(allShows[checkIndex]);
                return 1;
            }
        }
        return 0;

    }

    private bool getRundItem(int index, string clickName) {
        int canLight = 0;
        // The edge branches pick only directions that stay on the board, since checkL and checkR
        // test only the range 0 to 24 and would otherwise wrap rows; for cell 24 the up-and-down
        // branch runs and checkDown returns 0.
        if (index % 5 == 0) {
            if (index >= 5 && index < 20) {
                canLight += checkUp(index, clickName);
                canLight += checkDown(index, clickName);
            } else if (index == 0) {
                canLight += checkDown(index, clickName);
            } else if (index == 20) {
                canLight += checkUp(index, clickName);
            }
            canLight += checkR(index, clickName);
        } else if (index % 5 == 4) {
            if (index >= 5 && index < 25) {
                canLight += checkUp(index, clickName);
                canLight += checkDown(index, clickName);
            } else if (index == 4) {
                canLight += checkDown(index, clickName);
            } else if (index == 24) {
                canLight += checkUp(index, clickName);
            }
            canLight += checkL(index, clickName);
        } else if (index < 5) {
            canLight += checkL(index, clickName);
            canLight += checkR(index, clickName);
            canLight += checkDown(index, clickName);
        } else if (index > 20) {
            canLight += checkL(index, clickName);
            canLight += checkR(index, clickName);
            canLight += checkUp(index, clickName);
        } else {
            canLight += checkL(index, clickName);
            canLight += checkR(index, clickName);
            canLight += checkUp(index, clickName);
            canLight += checkDown(index, clickName);
        }

        if (canLight > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Covers to hide and pictures to show for the current click, cleared at its start.
    /// </summary>
    private List<Transform> allHeidTrs = new List<Transform>();
    private List<Transform> allShowTrs = new List<Transform>();
    /// <summary>
    /// InitGame indexes allShows with the allBtns loop, so both arrays need the same length of 25.
    /// </summary>
    private void InitGame() {
        count = 7;
        for (int i = 0; i < allBtns.Length; i++) {
            allBtns[i].gameObject.SetActive(state1[i]);
            allShows[i].gameObject.SetActive(state2[i]);
        }
        showCount();
    }
    private void Click(Transform tr, object[] obj) {
        allHeidTrs.Clear();
        allShowTrs.Clear();

        count--;
        showCount();
        int clickIndex = (int)obj[0];

        // A rejected click still costs the move, and a last move that fails restores the start
        // state.
        if (!checkSelf(clickIndex)) {
            if (count < 1) {
                InitGame();
            }
            return;
        }

        // The clicked cell is queued before the search, so its own picture is shown even with no
        // matching neighbours.
        allHeidTrs.Add(tr);
        allShowTrs.Add(allShows[clickIndex]);

        checkCanLight(clickIndex);

        foreach (Transform tr1 in allHeidTrs) {
            tr1.gameObject.SetActive(false);
        }
        foreach (Transform tr1 in allShowTrs) {
            tr1.gameObject.SetActive(true);
        }
        if (checkOK()) {
            onOpen();
            return;
        }
        // After the seventh move without completion, the board returns to its recorded start and
        // count to 7.
        if (count < 1) {
            if (checkOK()) {
                onOpen();
                return;
            }
            InitGame();
        }
    }



    /// <summary>
    /// Both forward to baseGuizi so its setup still runs.
    /// </summary>
    private void OnEnable() {
        base.OnEnable();
    }
    private void Awake() {
        base.Awake();
    }
}
