/*
 * A scene-spanning holder for scores, mute state and the board of fill squares. The first
 * instance, while the static created flag is false, survives scene loads, builds the square grid
 * and loads best scores from PreviewLabs.PlayerPrefs. Later instances destroy themselves, and
 * unCreate clears the flag so a fresh one can take over. The score methods raise and save the
 * stored bests, then push values to the AreaTracker and ScoreTracker objects found by name.
 */
using UnityEngine;


public class SceneParameters:MonoBehaviour{

    /// <summary>
    /// With boxDimensions 52, scaling is 100/50 = 2 (integer division), so squares sit at -50..52.
    /// GAME is the creator id used for the two outer rings.
    /// </summary>
    public int p1score, p2score, scaling, boxDimensions = 52, GAME = 3;
    /// <summary>
    /// A static count that Start and reset increment, so it keeps counting across scene loads.
    /// </summary>
    public static int rounds = 0;
    private bool madeSquares;
    public bool muted;
    public int bestScore,bestHiScore, hitrail = 0;
    public bool scoreAttack,SHOWADS;
    public Transform[,] fillSquares;
    public Transform fillSquare, fillSquareClone;
    public float squares;
    private GameObject bgm1;
    private GameObject bgm2;
    private GameObject bgm3;
    public bool WEB;

    

    
    public static bool created;

    public void Awake(){

        bgm1 = GameObject.Find("BGM");
        bgm2 = GameObject.Find("BGM2");
        bgm3 = GameObject.Find("BGM3");

        if (!created) {

            // this is the first instance - make it persist

            DontDestroyOnLoad(this.gameObject);

            initSquares ();




            created = true;    
            // Best scores are stored under "hiArea" and "hiScore". reportScore(bestScore) only
            // forwards the value to the area display, and reportHiScore changes nothing unless the
            // value exceeds the current best.
            bestScore = PreviewLabs.PlayerPrefs.GetInt("hiArea");
            bestHiScore = PreviewLabs.PlayerPrefs.GetInt("hiScore");
            reportHiScore(bestHiScore );
            reportScore(bestScore );
            Debug.Log(bestScore);
            Debug.Log(bestHiScore);
            


        }
        else
        {
            // this must be a duplicate from a scene reload - DESTROY!
            Destroy(this.gameObject);
        }
        // This code runs for duplicates too, because Destroy takes effect only after the current
        // frame's update. The hiscore and currscore trackers are always disabled here, while the
        // area tracker is disabled only in score attack.
        GameObject area = GameObject.Find("AreaP1");
        if(scoreAttack){
            area.GetComponent<AreaTracker>().disable();
        }

        GameObject hiscore = GameObject.Find("hiscore");
        hiscore.GetComponent<ScoreTracker>().disable();
        GameObject currscore = GameObject.Find("currscore");
        currscore.GetComponent<ScoreTracker>().disable();


        scaling = 100/(boxDimensions - 2);



    }

    public void Start(){
        reportScore(bestScore);
        // The muted flag survives scene loads, so mute is applied again to each new scene's
        // GameLogic. Nothing here sets it back to false.
        if(muted){
            GameObject.Find("Logic").GetComponent<GameLogic>().toggleMute();
        }
        rounds++;
    }
    public void mute(){
        GameObject.Find("Logic").GetComponent<GameLogic>().toggleMute();
        muted = true;
 
    }
    public void unCreate(){
        created = false;

    }
    public void reset(){
        rounds++;
        resetSquares();
        reportScore(bestScore);
        reportHiScore(bestHiScore);
        reportCurrScore(0);
        PreviewLabs.PlayerPrefs.Flush();


    }
    /// <summary>
    /// The area best is saved and flushed only when it is beaten, but the display always receives
    /// the reported value.
    /// </summary>
    public void reportScore(int value){
        if(value > bestScore){
            bestScore = value;
            PreviewLabs.PlayerPrefs.SetInt("hiArea", bestScore);
            PreviewLabs.PlayerPrefs.Flush();
        }
        GameObject area = GameObject.Find("AreaP1");
        area.GetComponent<AreaTracker>().reportScore(value);
    }
    public void reportHiScore(int value){
        if(value > bestHiScore){
            bestHiScore = value;
            PreviewLabs.PlayerPrefs.SetInt("hiScore", bestHiScore);
            PreviewLabs.PlayerPrefs.Flush();
            GameObject hiscore = GameObject.Find("hiscore");
            hiscore.GetComponent<ScoreTracker>().reportHiScore(value);
        }
    }
    /// <summary>
    /// For example, with a best of 40, reporting 55 saves and shows 55 as the new high score, and
    /// the current display also gets 55.
    /// </summary>
    public void reportCurrScore(int value){
        if(value > bestHiScore){
            reportHiScore(value);
        }
        GameObject currscore = GameObject.Find("currscore");
        currscore.GetComponent<ScoreTracker>().reportCurrScore(value);
    }
    public void resetScore(){
        resetSquares();
        p1score = 0;
        p2score = 0;
        Application.LoadLevel("bk round");
    }

    /// <summary>
    /// This fills a boxDimensions² grid. The outer ring is GAME-owned and white, the second ring is
    /// also white but uses delayedActivate(3), and the inner 48×48 cells (2304) are counted in
    /// squares with creator 1. resize is applied to the template before the clones are made.
    /// </summary>
    public void initSquares(){
        squares = 0;
        scaling = 100/(boxDimensions - 2);
        fillSquares = new Transform[boxDimensions,boxDimensions];
        fillSquare.GetComponent<SquareLogic>().resize(scaling);
        for (int i = 0; i < boxDimensions; i++){

            for(int j = 0; j < boxDimensions; j ++){

                fillSquareClone = (Transform) Instantiate(fillSquare, new Vector2(i*scaling - 50, j*scaling -50), Quaternion.identity);
                fillSquares[i,j] = fillSquareClone;

                SquareLogic squareLogic = fillSquareClone.GetComponent<SquareLogic>();
                squareLogic.x = i;
                squareLogic.y = j;
                if(i ==0 || j == 0 || i == boxDimensions-1 || j == boxDimensions-1 ){
                    squareLogic.setCreator(GAME);
                    squareLogic.setColor(Color.white);
                }else if(i ==1 || j == 1 || i == boxDimensions-2 || j == boxDimensions-2 ){
                    squareLogic.setCreator(GAME);
                    squareLogic.setColor(Color.white);
                    squareLogic.delayedActivate(3);
                }else{
                squares++;
                squareLogic.setCreator(1);
                }
            }
        }

    }

    /// <summary>
    /// Applies the same ring rules to the existing clones without recounting squares. deActivate
    /// runs last on every cell, after any delayedActivate call.
    /// </summary>
    public void resetSquares(){
        //foreach square 
        for (int i = 0; i < boxDimensions; i++){
            for(int j = 0; j < boxDimensions; j ++){
                Transform fillSquareClone = fillSquares[i,j];
                
                SquareLogic squareLogic = fillSquareClone.GetComponent<SquareLogic>();
                squareLogic.x = i;
                squareLogic.y = j;
                if(i ==0 || j == 0 || i == boxDimensions-1 || j == boxDimensions-1 ){
                    squareLogic.setCreator(GAME);
                    squareLogic.setColor(Color.white);
                }else if(i ==1 || j == 1 || i == boxDimensions-2 || j == boxDimensions-2 ){
                    squareLogic.setCreator(GAME);
                    squareLogic.setColor(Color.white);
                    squareLogic.delayedActivate(3);
                }else{

                squareLogic.setCreator(1);

                }
                squareLogic.deActivate();


            }
        }

    }
    /// <summary>
    /// Returns null for coordinates outside 0..boxDimensions-1, so callers probing past the edge
    /// must check for null.
    /// </summary>
    public SquareLogic getSquareLogic(int x, int y){
        if(x >= 0 && y >= 0 && x < boxDimensions && y < boxDimensions )
            return fillSquares[x,y].GetComponent<SquareLogic>();
        else
            return null;
    }

}
