using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// One shop entry. Its list position matches the child order under allBallsParent, so index
/// currentBall - 1 addresses both.
/// </summary>
[System.Serializable]
public class Balls
{
    public string ballName;
    public GameObject ballPrefab;
    /// <summary>
    /// The ID text is the PlayerPrefs key; a stored 1 means bought and a missing key reads as 0,
    /// not bought.
    /// </summary>
    public int ballID;  //  ID used to compare if the ball is already bought or not
    public int ballPrice;
    public GameObject ballBuyButton;
}

public class BallShop : MonoBehaviour
{
    [Header("BallList")]
    public List<Balls> ballList = new List<Balls>();
    // store all Balls from the ball List before game start

    public GameObject itemholder;
    //ref to itemHolder within the Hierachy

    public GameObject ArrowLeft;
    //ref to left Arrow from Ball Shop
    public GameObject ArrowRight;
    //ref to right Arrow from Ball Shop
    public bool inShop;
    //tells us if we are in the shop or not
    public int currentBall = 1;
    //represents currentBall, which should be shown in the shop at game start
    public bool exitWithUnBoughtBall;
    //prevents us from exiting the shop while having a ball that isn't the bought by the player
    public Text currentballText;
    public Text vectoreMoveText;

    [Header("BallPrefabs")]
    public GameObject allBallsParent;

    [Header("ShopUI")]
    public Text crystalTextShop;
    public GameObject topBar;
    public GameObject backMenuBtn;

    public AudioSource swishAudio;
    public Swipe swipeControls;

    private bool allowSwipe = true;
    private bool allowSwipeLeft;
    private bool allowSwipeRight;

    private int lastBall = 1;
    //  used to save the last ball located in the shop when hitting exit

    private Vector2 desiredPosition;
    //handles itemholder position
    private RectTransform itemHolderRect;
    private bool moveItem;
    private int vectorMove;

    private Vector3 nextPoint; //handles BallsParent position

    private float ballvectorMove; //  handles BallsParent movement step

    private GameManager gameManager;
    private FollowCam ballfollowCam;
    private FollowCam1 lightfollowCam;
    private CharController character;
    private SaveBall saveBall;

    private int unlockAllBalls;

    //-----------------------------------------------------

    public void LoadBalls()

    {
        exitWithUnBoughtBall = true;

        itemHolderRect = itemholder.GetComponent<RectTransform>();

        lightfollowCam = FindObjectOfType<FollowCam1>();
        saveBall = FindObjectOfType<SaveBall>();
        swipeControls = FindObjectOfType<Swipe>();
        ballfollowCam = FindObjectOfType<FollowCam>();
        gameManager = FindObjectOfType<GameManager>();
        character = FindObjectOfType<CharController>();
 
        
        lastBall = PlayerPrefs.GetInt("LastBall");
        // A missing "LastBall" reads as 0, but balls are numbered from 1, so 0 falls back to the
        // first ball.
        if (lastBall == 0)
        {
            lastBall = 1;
        }
        currentBall = lastBall;
        print(currentBall);

        //  BallsParent: deactivates all balls and activates current ball 
        for (int i = 0; i < allBallsParent.transform.childCount; i++)
        {
            allBallsParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Throws if the saved ball number is above the child count, for example after balls are
        // removed.
        allBallsParent.transform.GetChild(currentBall - 1).gameObject.SetActive(true);

        //  activates AllComponents from current ball
        AllComponentsToBall();

        //  include savedPositions from BallsParent, ItemHolder, ball
        desiredPosition.x = PlayerPrefs.GetFloat("desiredPositionX");
        nextPoint.x = PlayerPrefs.GetFloat("nextPointX");

        //  activate Particles if currentBall holds "IceBlock Script"
        PlayerPrefs.SetInt(ballList[0].ballID.ToString(), 1); //sets first ball to 1 --> bought

        if (ballList[currentBall - 1].ballName == "IceBlock")
        {
            FindObjectOfType<ParticleManagerIceBlock>().ActivateParticles();
        }


    }

#region start
    /// <summary>
    /// Opens the shop: the current ball loses gravity and control, and every ball is shown so the
    /// carousel can scroll through them.
    /// </summary>
    public void StartShop()
    {
        exitWithUnBoughtBall = true;

        itemHolderRect = itemholder.GetComponent<RectTransform>();

        lightfollowCam = FindObjectOfType<FollowCam1>();
        saveBall = FindObjectOfType<SaveBall>();
        swipeControls = FindObjectOfType<Swipe>();
        ballfollowCam = FindObjectOfType<FollowCam>();
        gameManager = FindObjectOfType<GameManager>();
        character = FindObjectOfType<CharController>();

        lastBall = PlayerPrefs.GetInt("LastBall");

        if (lastBall == 0)
        {
            lastBall = 1;
        }
        currentBall = lastBall;

        // This must run while currentBall still points at the ball in play, so that ball is the
        // one switched off.
        AllComponentsAwayBall();


        //  BallsParent: activates all childobjects to show each prefab from each ball
        for (int i = 0; i < allBallsParent.transform.childCount; i++)
        {
            allBallsParent.transform.GetChild(i).gameObject.SetActive(true);
        }

        //  set all prices in each Button
        for (int i = 0; i < ballList.Count; i++)
        {
            ballList[i].ballBuyButton.transform.GetChild(0).GetComponent<Text>().text = ballList[i].ballPrice.ToString();
            //"ballList[i].ballBuyButton.transform.GetChild(0)" is the price Text Child;
            //"ballList[i].ballBuyButton.transform.GetChild(0).GetComponent<Text>().text"  is for the text value
        }

        CheckAllBuyButtons();

        //  Begin first ball with no Gravity(float above)
        ballList[currentBall - 1].ballPrefab.gameObject.GetComponent<Rigidbody>().useGravity = false;

        //  deactivates Particles from first Ball(first Ball has no Script)
        FindObjectOfType<ParticleManagerIceBlock>().DeactivateParticles();
    }
    #endregion


#region swipe
    /// <summary>
    /// Swipe names are reversed on purpose: a right swipe moves toward lower numbers (left) and a
    /// left swipe toward higher ones.
    /// </summary>
    void Update()
    {
        if (swipeControls.SwipeRight && allowSwipe && inShop)
        {
            CheckForSwipeLeft();
        }

        if (swipeControls.SwipeLeft && allowSwipe && inShop)
        {
            CheckForSwipeRight();
        }

        if (moveItem) //  used to move item Holder & Ball Prefabs 
        {
            // The UI holder moves at a fixed speed per second, but the balls move 10 units per
            // frame, so the two can arrive at different times.
            itemHolderRect.localPosition = Vector2.MoveTowards(itemHolderRect.localPosition, desiredPosition, 1000 * Time.deltaTime);
            allBallsParent.transform.localPosition = Vector3.MoveTowards(allBallsParent.transform.localPosition, nextPoint, 10);
        }

        // Exact float comparison works here because MoveTowards lands exactly on the target.
        if (itemHolderRect.localPosition.x == desiredPosition.x) //comparison var for moveItem to turn off when on Position
        {
            moveItem = false;
        }


        currentballText.text = currentBall.ToString();
        vectoreMoveText.text = vectorMove.ToString();


        //  Checks if the Escape key is pressed while inside the shop section
        if (Input.GetKeyDown(KeyCode.Escape) && inShop)
        {
            CheckBallBought();
            if (!exitWithUnBoughtBall)
            {
                ArrowLeft.GetComponent<Button>().interactable = true;
                ArrowRight.GetComponent<Button>().interactable = true;

                gameManager.ShopExit();
                saveBall.Save();
            }
        }
        CheckArrowActivity();
    }


#endregion

#region  MoveLogics
    void CheckForSwipeLeft()
    {
        if (allowSwipeLeft)
        {
            swishAudio.Play();
            // One step is 1000 UI units for the holder and 75.6 world units for the balls.
            // ResetSwipe zeroes both step values after each swipe, so each swipe moves the targets
            // by exactly one step.
            currentBall--;

            vectorMove += 1000;
            desiredPosition += new Vector2(vectorMove, 0);


            ballvectorMove += 75.6f; // compared with itemHolder
            nextPoint += new Vector3(ballvectorMove, 0, 0);

            MoveItem();
            // Locks swipes and arrows for one second so one gesture cannot move more than one
            // slot.
            StartCoroutine(WaitOneSecond());

        }

        // Runs even when the swipe is refused; it clears both permissions until CheckArrowActivity
        // sets them again in the next Update.
        ResetSwipe();
    }

    void CheckForSwipeRight() // same logic as above
    {
        if (allowSwipeRight)
        {
            swishAudio.Play();
            currentBall++;

            vectorMove -= 1000;
            desiredPosition += new Vector2(vectorMove, 0);


            ballvectorMove -= 75.6f; // compared with itemHolder
            nextPoint += new Vector3(ballvectorMove, 0, 0);

            MoveItem();
            StartCoroutine(WaitOneSecond());

        }

        ResetSwipe();
    }


    IEnumerator WaitOneSecond() // used to prevent Multiple Swipe Logics in short time
    {
        ArrowLeft.GetComponent<Button>().interactable = false;
        ArrowRight.GetComponent<Button>().interactable = false;

        allowSwipe = false;
        yield return new WaitForSeconds(1);

        ArrowLeft.GetComponent<Button>().interactable = true;
        ArrowRight.GetComponent<Button>().interactable = true;

        allowSwipe = true;
    }

    void MoveItem()
    {
        moveItem = true;
    }


    void CheckArrowActivity()
    {
        // Balls are numbered from 1 to ballList.Count; leftward movement is blocked at 1 and
        // rightward at the count.
        if (currentBall != 1 && currentBall != 0)
        {
            ArrowLeft.SetActive(true);
            allowSwipeLeft = true;
        }
        if (currentBall == 1)
        {
            ArrowLeft.SetActive(false);
            allowSwipeLeft = false;
        }

        int highestBall = ballList.Count;

        if (currentBall != highestBall)
        {
            ArrowRight.SetActive(true);
            allowSwipeRight = true;
        }
        if (currentBall == highestBall)
        {
            ArrowRight.SetActive(false);
            allowSwipeRight = false;
        }
    }

    #endregion

#region BuyButton Logic

    void ResetSwipe()
    {
        allowSwipeLeft = false;
        allowSwipeRight = false;

        vectorMove = 0;

        ballvectorMove = 0;
    }


    void CheckAllBuyButtons()
    {
        for(int i = 0; i < ballList.Count; i++)
        {
            string ballID = ballList[i].ballID.ToString();
            int ballBought = PlayerPrefs.GetInt(ballID);

            if (ballBought == 1)
            {
                ballList[i].ballBuyButton.transform.GetChild(0).GetComponent<Text>().text = "Select";
                ballList[i].ballBuyButton.transform.GetChild(0).Find("CrystalImage").gameObject.SetActive(false);

            }


            // Runs on every loop pass; it writes the crystal total back to storage and refreshes
            // the display.
            PlayerPrefs.SetInt("CrystalScore", gameManager.allCrystals);
            gameManager.GetCrystalScore();
        }


    }


    public void buyBallBtn()
    {

        string ballID = ballList[currentBall - 1].ballID.ToString();
        int ballBought = PlayerPrefs.GetInt(ballID);


        // Needs enough crystals and a ball not yet bought, so paying again for an owned ball does
        // nothing.
        if (gameManager.allCrystals >= ballList[currentBall - 1].ballPrice && ballBought == 0)
        {
            gameManager.allCrystals = gameManager.allCrystals - ballList[currentBall - 1].ballPrice;
            gameManager.AnalyticsTracker(ballList[currentBall - 1].ballName);


            if (ballList[currentBall - 1].ballName == "FireBall")
            {
                GooglePlayService.UnlockAchievement(GPGSIds.achievement_unlock_the_fireball);

            }
            
            if (ballList[currentBall - 1].ballName == "IceBlock")
            {
                FindObjectOfType<ParticleManagerIceBlock>().ActivateParticles();

            }
            // Every purchase adds 20 progress toward the unlock-all achievement.
            GooglePlayService.IncrementAchievement(20, GPGSIds.achievement_unlock_all);

            PlayerPrefs.SetInt(ballList[currentBall - 1].ballID.ToString(), 1);

        }
        CheckAllBuyButtons();


        print(gameManager.allCrystals);

    }


    public void selectBallBtn()
    {
//  Arrows dont react if within last or first Ball
        ArrowLeft.GetComponent<Button>().interactable = true;
        ArrowRight.GetComponent<Button>().interactable = true;

        string ballID = ballList[currentBall - 1].ballID.ToString();
        int ballBought = PlayerPrefs.GetInt(ballID);


        //  if last Ball is bought Ball then it saves it, else not
        if (ballBought == 1 && inShop)
        {
            CheckBallBought();
            if (!exitWithUnBoughtBall)
            {
                gameManager.ShopExit();
                saveBall.Save();

            }
        }


    }

    public void BackMenuBtn()
    {
        if (inShop)
        {
            CheckBallBought();
            if (!exitWithUnBoughtBall)
            {
                ArrowLeft.GetComponent<Button>().interactable = true;
                ArrowRight.GetComponent<Button>().interactable = true;

                gameManager.ShopExit();
                saveBall.Save();
            }
        }



    }


    /// <summary>
    /// Only a bought ball may be taken out of the shop. It becomes the saved ball together with
    /// both carousel positions; otherwise the exit flag is set and a message is shown.
    /// </summary>
    public void CheckBallBought()
    {

        string ballID = ballList[currentBall - 1].ballID.ToString();
        int ballBought = PlayerPrefs.GetInt(ballID);

        if (ballBought == 1)
        {
            AllComponentsToBall();
            exitWithUnBoughtBall = false;
            PlayerPrefs.SetInt("LastBall", currentBall);

            //Save positions of itemHolder & Ball
            PlayerPrefs.SetFloat("desiredPositionX", desiredPosition.x);
            PlayerPrefs.SetFloat("nextPointX", nextPoint.x);

        }

        if (ballBought == 0)
        {
            exitWithUnBoughtBall = true;

            Transform sellNote = gameManager.messageNote.transform.GetChild(0);

            sellNote.GetComponent<Text>().text = "Please choose a purchased Ball";
            gameManager.messageNote.gameObject.SetActive(true);

        }

    }

#endregion 


#region  Components

    /// <summary>
    /// Each ball's first child is the ray start and its second child is the contact point; any ball
    /// prefab must keep this child order.
    /// </summary>
    public void AllComponentsToBall()
    {

        //enables Gravity & Charcontroller
        allBallsParent.transform
               .GetChild(currentBall - 1).gameObject
               .GetComponent<Rigidbody>().useGravity = true;

        allBallsParent.transform
          .GetChild(currentBall - 1).gameObject
          .GetComponent<CharController>().enabled = true;
        ballfollowCam.target = allBallsParent.transform.
          GetChild(currentBall - 1).transform;

        //set camFollow Target on currentBall(1-3)
        lightfollowCam.target = allBallsParent.transform.
          GetChild(currentBall - 1).transform;

        Transform parent = allBallsParent.transform.GetChild(currentBall - 1);

        //link "first Child" to character Controller
        character.rayStart = parent.GetChild(0);


        //link "secont child" to character Controller
        character.contactPoint = parent.GetChild(1);

        //link "current Ball CharController" with end gameController
        gameManager.character = parent.gameObject.
          GetComponent<CharController>();


    }


    public void AllComponentsAwayBall()

    {
        //  disables Gravity & charController
        allBallsParent.transform
            .GetChild(currentBall - 1).gameObject
            .GetComponent<Rigidbody>().useGravity = false;
        allBallsParent.transform.
           GetChild(currentBall - 1).gameObject
           .GetComponent<CharController>().enabled = false;


    }


    public void ActivateBalls()
    {
        for (int i = 0; i < allBallsParent.transform.childCount; i++)
        {
            allBallsParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        allBallsParent.transform.GetChild(currentBall - 1).gameObject.SetActive(true);

    }

    public void LeftArrowButton()
    {
        CheckForSwipeLeft();
    }

    public void RightArrowButton()
    {
        CheckForSwipeRight();
    }
}
#endregion
