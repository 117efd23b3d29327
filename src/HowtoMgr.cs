/*
 * Drags this object sideways with a one-finger touch and, on release, snaps it to a page. itemNo
 * runs from 0 down to -MaxItem, and x is itemNo times itemSize. SwipeLeft and SwipeRight step the
 * same itemNo, so the buttons and the touch drag always agree on the current page.
 */
using UnityEngine;

public class HowtoMgr : MonoBehaviour
{
    float deltaPos;
    int itemNo;
    public int MaxItem = 4;
    private float itemSize = 500f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        { // タッチされているとき

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            { // 動いたとき

                Vector2 delta = Input.GetTouch(0).deltaPosition;

                this.transform.Translate(delta.x, 0f, 0f);

                // Sums the horizontal drag of the gesture so the release can tell which way it
                // went.
                deltaPos += delta.x;

            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            { // 離したとき
                // One release moves at most one page, however long the drag; with itemSize 500 and
                // MaxItem 4 the snap x runs 0, -500 and so on to -2000.
                if (deltaPos > 0f && itemNo < 0)
                {
                    itemNo++;
                   
                }
                else if (deltaPos < 0f && itemNo > -MaxItem)
                {
                    itemNo--;
                   
                }
                this.transform.localPosition = new Vector3(itemNo * itemSize, 0f, 0f);
                deltaPos = 0f;
            }
        }
    }

    public void SwipeLeft()
    {
        if ( itemNo < 0)
        {
            itemNo++;

        }
        this.transform.localPosition = new Vector3(itemNo * itemSize, 0f, 0f);
    }

    public void SwipeRight()
    {
        if ( itemNo > -MaxItem)
        {
            itemNo--;

        }

        this.transform.localPosition = new Vector3(itemNo * itemSize, 0f, 0f);
    }
}
