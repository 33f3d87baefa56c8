/*
 * Holds one block's 1-based grid seats and a type derived from how many seats it has. The starting
 * seats are copied at Start so init can restore them in place.
 */
using UnityEngine;

public class huarong_item : MonoBehaviour
{

    public int itemType;
    // 1  1个的
    // 2 横着2个的
    // 3大关羽
    //每个棋子记录的自己位置
    public int[] seats;
    int[] old_seats;
    void Start()
    {
        old_seats = new int[seats.Length];
        for (int i = 0; i < seats.Length; i++)
        {
            old_seats[i] = seats[i];
        }
        // Lengths 1, 2 and 4 give types 1, 2 and 3; any other length keeps the inspector value.
        if (seats.Length==1)
        {
            itemType = 1;
        }
        else if (seats.Length == 2)
        {
            itemType = 2;
        }
        else if(seats.Length==4)
        {
            itemType = 3;
        }
    }
    public void setSeat(int[] newSeat)
    {
        seats = newSeat;
    }

    public void init()
    {
        for (int i = 0; i < seats.Length; i++)
        {
            seats[i] = old_seats[i];
        }
    }
    void Update()
    {
        
    }
}
