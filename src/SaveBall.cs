/*
 * Persists and restores the shop layout through PlayerPrefs. Start moves the ball parent to the
 * saved world position and the item holder to the saved x offset. Save writes both back. BallShop
 * calls Save when the shop is left with a purchased ball chosen, so the next start reopens at that
 * ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveBall : MonoBehaviour
{

    public GameObject allBallParentsObject;
    public GameObject cameraObject;
    public RectTransform itemholder;


    void Start()
    {

        // Keys that were never saved read as 0, so a first run places the parent at the world
        // origin.
        Vector3 ballPos = new Vector3
            (PlayerPrefs.GetFloat("ballX"),
            PlayerPrefs.GetFloat("ballY"),
            PlayerPrefs.GetFloat("ballZ"));

        allBallParentsObject.transform.position = ballPos;

        //  restore saved ItemHolder position
        Vector2 itemholderPos = new Vector2
             (PlayerPrefs.GetFloat("itemholderX"), 0);

        // Only x is stored, so y is always reset to 0 here.
        itemholder.transform.localPosition = itemholderPos;
    }


    public void Save()
    {

        //  save BallParents position
        PlayerPrefs.SetFloat("ballX", allBallParentsObject.transform.position.x);
        PlayerPrefs.SetFloat("ballY", allBallParentsObject.transform.position.y);
        PlayerPrefs.SetFloat("ballZ", allBallParentsObject.transform.position.z);

        //  save itemHolder position
        PlayerPrefs.SetFloat("itemholderX", itemholder.transform.localPosition.x);

    }

}
