/*
 * Drives one "learning" scene for a single book: facts pages first, then a three-option quiz.
 * Start loads the chosen language's textures. setSceneValue picks the book, sceneInit fills the
 * layouts from it, and sceneStart lets Update run. Update runs a state machine in learningState
 * and moves between pages with texture-offset scrolls or layout slides. Buttons and options fire
 * either from a UIButton click status or from a pointer held within range until
 * wlUtil.buttonCoolDown passes. Home sets sceneState to 1, which stops Update and makes
 * isSceneFinish return true.
 */
using System;
using UnityEngine;

public class WLSceneLearning : MonoBehaviour, IWLSceneControl {
    public WLUtil wlUtil;

    public Transform _objHome;
    public Transform _objPrev;
    public Transform _objNext;
    /// <summary>
    /// Hold time per quiz option A, B and C, indexed 0 to 2 like optionVisible. onPressOption adds
    /// to it each frame and onReleaseOption resets it.
    /// </summary>
    private float[] _objOptionCount = new float[3];
    private float _objHomeCount = 0;
    private float _objPrevCount = 0;
    private float _objNextCount = 0;

    public int _totalBooks;

    public Texture2D[] _imgBG;
    public Transform _objBG;

    public Transform _objFactsLayout;
    public Texture2D[] _imgFactsBoard;
    public Transform _objFactsBoard;
    public Texture2D[] _imgFactsTitle;
    public Transform _objFactsTitle;
    public Texture2D[] _imgFactsContent;
    public Transform _objFactsContent;
    public Texture2D[] _imgFactsChild;
    public Transform _objFactsChild;
    public Texture2D[] _imgFactsAdult;
    public Transform _objFactsAdult;
    public Texture2D[] _imgFactsPic1;
    public Transform _objFactsPic1;
    public Texture2D[] _imgFactsPic2;
    public Transform _objFactsPic2;
    /// <summary>
    /// Number of facts pages. pageIndex values up to this are facts pages and higher ones are quiz
    /// pages, so with 2 the quiz starts on page 3.
    /// </summary>
    public int _factsNum = 2;

    public Transform _objQALayout;
    public Texture2D[] _imgQABoard;
    public Transform _objQABoard;
    public Transform _objQATitle;

    public Texture2D[] _imgQAQuestion;
    public Transform _objQAQuestion;
    public Texture2D[] _imgQAOptionA;
    public Texture2D[] _imgQAOptionAfail;
    public Transform _objQAOptionA;
    public Texture2D[] _imgQAOptionB;
    public Texture2D[] _imgQAOptionBfail;
    public Transform _objQAOptionB;
    public Texture2D[] _imgQAOptionC;
    public Texture2D[] _imgQAOptionCfail;
    public Transform _objQAOptionC;
    public Texture2D[] _imgQAAnswer;
    public Transform _objQAAnswer;

    public Texture2D[] _imgQAResult;
    /// <summary>
    /// Result markers, one per option (0 to 2). The option index picks the marker that is shown.
    /// </summary>
    public Transform[] _objQAResult;

    public int _qaNum = 3;
    /// <summary>
    /// Correct option index (0, 1 or 2) for each question, read at (learningID - 1) * 3 + question.
    /// Book 2's second question reads entry 4.
    /// </summary>
    public int[] _dataQACorrectAnsder;
    public Transform _objQAChild;
    public Transform _objQAAdult;

    /// <summary>
    /// Stable states are 0 (not started), 1 (facts page idle) and 2 (quiz page idle). 10 is the
    /// entry step, 20 a facts content change, 30 the slide from facts to quiz, 40 the slide back,
    /// and 50 a quiz content change. Update turns each transient state back into 1 or 2.
    /// </summary>
    int learningState = 0;
    /// <summary>
    /// Book number set by setSceneValue. Every per-book index is (learningID - 1) times a per-book
    /// count, so it must be 1 to 9 to match the textures Start loads.
    /// </summary>
    int learningID;
    /// <summary>
    /// Pointer id from wlUtil.getEnabledCosID, refreshed each running frame. Distance-based
    /// selection only runs while it is above zero.
    /// </summary>
    int choiceCosID;
    int _currentLang;
    /// <summary>
    /// Which quiz options still take input. A wrong pick clears one entry, and a correct pick
    /// clears all three until the next quiz page resets them.
    /// </summary>
    bool[] optionVisible;
    /// <summary>
    /// Seconds since the current transition began. stateTransition zeroes it, and the animations
    /// run until it passes 1.1 (slides) or 2.0 (content scrolls).
    /// </summary>
    float transCount;
    /// <summary>
    /// 0 until the mid-scroll texture swap has been made, then 1, so the swap happens once per
    /// transition.
    /// </summary>
    int transitionState;
    /// <summary>
    /// 1 for Next and 0 for Prev. A 0 negates the scroll offsets so content moves the other way.
    /// </summary>
    int transitionForward;

    /// <summary>
    /// Resource path prefix per language, indexed by wlUtil.getLocaleCode, so that code must be 0
    /// to 5.
    /// </summary>
    string[] _prefixLang = {"L10N/en/2/",
		"L10N/cht/2/",
		"L10N/chs/2/",
        "L10N/fr/2/",
        "L10N/pl/2/",
        "L10N/ru/2/"};

	int sceneState = -1; //	-1:unkown 0:running, 1:finish;

    /// <summary>
    /// 1-based page within the book. Pages 1 to 2 are facts and 3 to 5 are quiz questions.
    /// </summary>
    int pageIndex = 1;
    /// <summary>
    /// Local positions used for the slide animations: off left, centred, and off right by 1024
    /// units.
    /// </summary>
    Vector3 posLeft = new Vector3(-1024,0,0);
    Vector3 posEnd = new Vector3(0,0,0);
    Vector3 posRight = new Vector3(1024,0,0);

	# region Unity Function
	/// <summary>
	/// Fills the texture arrays in place, so their inspector sizes must be large enough. That means
	/// at least 3 for boards, 4 for results, 9 titles, 18 facts words, and 27 for each quiz array.
	/// </summary>
	void Start () {
        optionVisible = new bool[3];

        _currentLang = wlUtil.getLocaleCode();

        _imgFactsBoard[0] = Resources.Load(_prefixLang[_currentLang] + "_facts/factsBoard1", typeof(Texture2D)) as Texture2D;
        // Slots 0 and 1 share the first board, so with bgID = learningID % 3 only books 2, 5 and 8
        // get the second board.
        _imgFactsBoard[1] = _imgFactsBoard[0];
        _imgFactsBoard[2] = Resources.Load(_prefixLang[_currentLang] + "_facts/factsBoard2", typeof(Texture2D)) as Texture2D;

        _imgQABoard[0] = Resources.Load(_prefixLang[_currentLang] + "_qa/qaBoard1", typeof(Texture2D)) as Texture2D;
        _imgQABoard[1] = _imgQABoard[0];
        _imgQABoard[2] = Resources.Load(_prefixLang[_currentLang] + "_qa/qaBoard2", typeof(Texture2D)) as Texture2D;

        // Slot 0 is the wrong-answer marker. The correct markers start at 1, which is the range
        // onClickOption draws from.
        _imgQAResult[0] = Resources.Load(_prefixLang[_currentLang] + "_qa/error", typeof(Texture2D)) as Texture2D;
        _imgQAResult[1] = Resources.Load(_prefixLang[_currentLang] + "_qa/correct1", typeof(Texture2D)) as Texture2D;
        _imgQAResult[2] = Resources.Load(_prefixLang[_currentLang] + "_qa/correct2", typeof(Texture2D)) as Texture2D;
        _imgQAResult[3] = Resources.Load(_prefixLang[_currentLang] + "_qa/correct3", typeof(Texture2D)) as Texture2D;

        // Books 1 to 9 each contribute one title and two facts words, stored at (i-1)*2 and
        // (i-1)*2+1. For book 3 the words go to 4 and 5 and load from the prefix plus
        // "3/3-factsWord1".
        for(int i=1; i<=9; i++)
        {
            _imgFactsTitle[i-1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-factsTitle", typeof(Texture2D)) as Texture2D;
            _imgFactsContent[(i-1)*2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-factsWord1", typeof(Texture2D)) as Texture2D;
            _imgFactsContent[(i-1)*2+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-factsWord2", typeof(Texture2D)) as Texture2D;
        }

        // Each book has three questions, so every quiz array is indexed (i-1)*3 + q. Book 3's
        // second question sits at 7. The "e" variants are the images shown once an option has been
        // ruled out.
        for(int i=1; i<=9; i++)
        {
            _imgQAQuestion[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1", typeof(Texture2D)) as Texture2D;
            _imgQAQuestion[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2", typeof(Texture2D)) as Texture2D;
            _imgQAQuestion[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3", typeof(Texture2D)) as Texture2D;

            _imgQAAnswer[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_Answer", typeof(Texture2D)) as Texture2D;
            _imgQAAnswer[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_Answer", typeof(Texture2D)) as Texture2D;
            _imgQAAnswer[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_Answer", typeof(Texture2D)) as Texture2D;

            _imgQAOptionA[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_1", typeof(Texture2D)) as Texture2D;
            _imgQAOptionA[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_1", typeof(Texture2D)) as Texture2D;
            _imgQAOptionA[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_1", typeof(Texture2D)) as Texture2D;

            _imgQAOptionAfail[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_1e", typeof(Texture2D)) as Texture2D;
            _imgQAOptionAfail[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_1e", typeof(Texture2D)) as Texture2D;
            _imgQAOptionAfail[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_1e", typeof(Texture2D)) as Texture2D;


            _imgQAOptionB[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_2", typeof(Texture2D)) as Texture2D;
            _imgQAOptionB[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_2", typeof(Texture2D)) as Texture2D;
            _imgQAOptionB[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_2", typeof(Texture2D)) as Texture2D;

            _imgQAOptionBfail[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_2e", typeof(Texture2D)) as Texture2D;
            _imgQAOptionBfail[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_2e", typeof(Texture2D)) as Texture2D;
            _imgQAOptionBfail[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_2e", typeof(Texture2D)) as Texture2D;


            _imgQAOptionC[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_3", typeof(Texture2D)) as Texture2D;
            _imgQAOptionC[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_3", typeof(Texture2D)) as Texture2D;
            _imgQAOptionC[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_3", typeof(Texture2D)) as Texture2D;

            _imgQAOptionCfail[(i-1)*3] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q1_3e", typeof(Texture2D)) as Texture2D;
            _imgQAOptionCfail[(i-1)*3+1] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q2_3e", typeof(Texture2D)) as Texture2D;
            _imgQAOptionCfail[(i-1)*3+2] = Resources.Load(_prefixLang[_currentLang] + i + "/" + i + "-Q3_3e", typeof(Texture2D)) as Texture2D;
        }

	}

    /// <summary>
    /// Acts on a confirmed Home (0), Prev (1) or Next (2). It moves pageIndex first and then picks
    /// a transition from the current layout and the new page.
    /// </summary>
    private void onClickButton(int index)
    {
        if(index == 0)
        {
            //остановка
            sceneState = 1;
            wlUtil.playSE(WLUtil.eSE.SELECT);
            Debug.Log ("onClick Home button");
        }
        else if (index == 1)
        {
            Debug.Log ("onClick Prev button");
            wlUtil.playSE(WLUtil.eSE.LEARN_TURN);

            // From facts, Prev always scrolls facts content. From the quiz it slides back to facts
            // when the new page is 2 or less, and otherwise scrolls quiz content.
            pageIndex--;
            transitionForward = 0;
            if(learningState == 1)//facts界面
            {
                stateTransition(1);
            }
            else
            {
                if(pageIndex <= _factsNum)
                {
                    stateTransition(1);
                }
                else
                {
                    stateTransition(2);
                }
            }
        }
        else if (index == 2)
        {
            Debug.Log ("onClick next button");
            wlUtil.playSE(WLUtil.eSE.LEARN_TURN);

            pageIndex++;

            transitionForward = 1;
            if(learningState == 1)//facts界面
            {
                // Going from page 2 to 3 passes _factsNum, so the layout slides to the quiz. A
                // move from page 1 to 2 only scrolls the facts text.
                if(pageIndex > _factsNum)
                {
                    stateTransition(2);
                }
                else
                {
                    stateTransition(1);
                }
            }
            else
            {
                stateTransition(2);
            }
        }
        // Passes 999 to wlUtil.disableBar rather than a button slot, after every click.
        wlUtil.disableBar(999);
    }

    /// <summary>
    /// Called each frame the pointer is near a button. It adds frame time and shows progress as
    /// count / buttonCoolDown. When the count passes the cooldown it clicks and restarts from zero.
    /// With a cooldown of 2 s, the click fires on the first frame after 2 s of hovering.
    /// </summary>
    private void onPressButton(int index)
    {
        if(index == 0)
        {
            wlUtil.changeClickImage(_objHome,1);
            _objHomeCount += Time.deltaTime;
            // Bar slots 0 to 2 are the page buttons. Options use slots 3 to 5 in onPressOption.
            wlUtil.enableBar(0, choiceCosID, _objHomeCount/wlUtil.buttonCoolDown);
            if(_objHomeCount > wlUtil.buttonCoolDown)
            {
                onClickButton (index);
                _objHomeCount = 0;
            }
        }
        else if (index == 1)
        {
            wlUtil.changeClickImage(_objPrev,1);
            _objPrevCount += Time.deltaTime;
            wlUtil.enableBar(1, choiceCosID, _objPrevCount/wlUtil.buttonCoolDown);
            if(_objPrevCount > wlUtil.buttonCoolDown)
            {
                onClickButton (index);
                _objPrevCount = 0;
            }
        }
        else if (index == 2)
        {
            wlUtil.changeClickImage (_objNext,1);
            _objNextCount += Time.deltaTime;
            wlUtil.enableBar(2, choiceCosID, _objNextCount/wlUtil.buttonCoolDown);
            if(_objNextCount > wlUtil.buttonCoolDown)
            {
                onClickButton (index);
                _objNextCount = 0;
            }
        }
    }

    /// <summary>
    /// Called each frame the pointer is away from a button, so leaving early throws away the hold
    /// time.
    /// </summary>
    private void onReleaseButton(int index)
    {
        if(index == 0)
        {
            wlUtil.changeClickImage(_objHome,0);
            _objHomeCount = 0;
            wlUtil.disableBar(0);
        }
        else if (index == 1)
        {
            wlUtil.changeClickImage(_objPrev,0);
            _objPrevCount = 0;
            wlUtil.disableBar(1);
        }
        else if (index == 2)
        {
            wlUtil.changeClickImage(_objNext,0);
            _objNextCount = 0;
            wlUtil.disableBar(2);
        }
    }

    /// <summary>
    /// Judges option index against the stored answer for the current book and quiz page.
    /// </summary>
    private void onClickOption(int index)
    {
        // Quiz pages start at 3, so pageIndex - 3 gives question 0 to 2. For book 2 on page 4 this
        // is 3 + 1 = 4.
        int ansID = (this.learningID - 1) * 3 + (pageIndex - 2 - 1);
        int ans = _dataQACorrectAnsder[ansID];
        if(ans == index)
        {
            activeAllChilds(_objQAResult[index], true);
            // Random.Range with int bounds excludes the upper bound. With 4 result textures this
            // picks 1, 2 or 3 and never the error image at 0.
            int r = UnityEngine.Random.Range(1, _imgQAResult.GetLength(0));
            _objQAResult[index].gameObject.renderer.material.mainTexture = _imgQAResult[r];

            activeAllChilds(_objQAAnswer, true);

            // A correct pick ends input for the question. All options go to their "e" images and
            // the answer is shown.
            optionVisible[0] = optionVisible[1] = optionVisible[2] = false;
            _objQAOptionA.gameObject.renderer.material.mainTexture = _imgQAOptionAfail[ansID];
            _objQAOptionB.gameObject.renderer.material.mainTexture = _imgQAOptionBfail[ansID];
            _objQAOptionC.gameObject.renderer.material.mainTexture = _imgQAOptionCfail[ansID];
            wlUtil.playSE(WLUtil.eSE.LEARN_CORRECT);
        }
        else
        {
            // A wrong pick marks and disables only the chosen option, so the remaining ones can
            // still be tried.
            activeAllChilds(_objQAResult[index], true);
            _objQAResult[index].gameObject.renderer.material.mainTexture = _imgQAResult[0];
            optionVisible[index] = false;

            if(index == 0)
            {
                _objQAOptionA.gameObject.renderer.material.mainTexture = _imgQAOptionAfail[ansID];
            }
            else if(index == 1)
            {
                _objQAOptionB.gameObject.renderer.material.mainTexture = _imgQAOptionBfail[ansID];
            }
            else
            {
                _objQAOptionC.gameObject.renderer.material.mainTexture = _imgQAOptionCfail[ansID];
            }
            wlUtil.playSE(WLUtil.eSE.LEARN_WRONG);
        }
        wlUtil.disableBar(999);
    }

    /// <summary>
    /// Same hold-to-select timing as onPressButton, but each option keeps its own counter in
    /// _objOptionCount.
    /// </summary>
    private void onPressOption(int index)
    {
        _objOptionCount[index] += Time.deltaTime;
        wlUtil.enableBar(3+index, choiceCosID, _objOptionCount[index]/wlUtil.buttonCoolDown);
        if(_objOptionCount[index] > wlUtil.buttonCoolDown)
        {
            onClickOption (index);
            _objOptionCount[index] = 0;
        }
    }


    /// <summary>
    /// Runs every frame the pointer is away from a visible option, so its progress restarts on
    /// re-entry.
    /// </summary>
    private void onReleaseOption(int index)
    {
        _objOptionCount[index] = 0;
        wlUtil.disableBar(3+index);
    }

    /// <summary>
    /// newState 1 means the target is a facts page and 2 a quiz page. The new code depends on the
    /// current learningState, and only the stable states 0, 1 and 2 reach this.
    /// </summary>
    private void stateTransition(int newState)
    {    
        // The first call, from state 0, always goes to 10, whatever newState is.
        if(learningState == 0)
        {
            learningState = 10;
        }
        else if (learningState == 1)//facts界面
        {
            if(newState == 1)
            {
                learningState = 20;
            }
            else
            {
                // Entering the quiz parks its layout off right, hides every result marker and the
                // answer, and shows the first question's options with input re-enabled. State 30
                // then slides it in.
                learningState = 30;
                _objQALayout.localPosition = posRight;
                activeAllChilds(_objQALayout, true);
                activeAllChilds(_objQAResult[0], false);
                activeAllChilds(_objQAResult[1], false);
                activeAllChilds(_objQAResult[2], false);
                activeAllChilds(_objQAAnswer, false);
                // These are set here because a finished quiz may have left "e" images on the
                // options.
                _objQAOptionA.gameObject.renderer.material.mainTexture = _imgQAOptionA[(this.learningID - 1) * 3];
                _objQAOptionB.gameObject.renderer.material.mainTexture = _imgQAOptionB[(this.learningID - 1) * 3];
                _objQAOptionC.gameObject.renderer.material.mainTexture = _imgQAOptionC[(this.learningID-1) * 3];
                _objQAOptionA.SendMessage("notifyReset");
                _objQAOptionB.SendMessage("notifyReset");
                _objQAOptionC.SendMessage("notifyReset");
                optionVisible[0] = optionVisible[1] = optionVisible[2] = true;
            }
        }
        else//交互界面
        {
            if(newState == 1)
            {
                // The facts layout is re-activated off left so state 40 can slide it back in.
                learningState = 40;
                _objFactsLayout.localPosition = posLeft;
                activeAllChilds(_objFactsLayout, true);
            }
            else
            {
                // The new question's textures are set midway through state 50, not here. Only the
                // markers, answer and option input are reset now.
                learningState = 50;
                activeAllChilds(_objQAResult[0], false);
                activeAllChilds(_objQAResult[1], false);
                activeAllChilds(_objQAResult[2], false);
                activeAllChilds(_objQAAnswer, false);
                _objQAOptionA.SendMessage("notifyReset");
                _objQAOptionB.SendMessage("notifyReset");
                _objQAOptionC.SendMessage("notifyReset");
                optionVisible[0] = optionVisible[1] = optionVisible[2] = true;
            }
        }
        Debug.Log ("stateTransition to " + newState + " with " + learningState);
        // Both counters restart so the chosen animation starts from zero and swaps textures once.
        transCount = 0;
        transitionState = 0;
    }

    /// <summary>
    /// Turns obj and all of its children on or off together.
    /// </summary>
    private void activeAllChilds(Transform obj, bool enable)
    {
        obj.gameObject.SetActiveRecursively (enable);
    }

	/// <summary>
	/// Runs nothing until sceneStart sets sceneState to 0. It then advances learningState, and the
	/// page buttons are handled only in the idle states.
	/// </summary>
	void Update () {

        if(sceneState == 0)//运行中
        {
            choiceCosID = wlUtil.getEnabledCosID();

            // State 0 becomes 10 through stateTransition, and the 10 branch turns it into 1 on the
            // next frame.
            if(learningState == 0)
            {
                this.stateTransition(1);
            }
            else if (learningState == 1) { }//facts界面等待点击，无状态，UIButton自动工作
            else if (learningState == 2)//交互过场等待点击
            {
                //处理位置点击
                if(choiceCosID > 0)
                {
                    // Each visible option whose position is within 80 of the pointer builds hold
                    // time. Out-of-range options reset theirs. Several options can build time at
                    // once if they are all in range.
                    float dist = 0;
                    if(optionVisible[0])
                    {
                        dist = wlUtil.getDistanceWithCosID (choiceCosID, _objQAOptionA.position);
                        if(dist < 80f)//本选项选中
                        {
                            onPressOption(0);
                        }
                        else//本选项没选中
                        {
                            onReleaseOption(0);
                        }
                    }
                    if(optionVisible[1])
                    {
                        dist = wlUtil.getDistanceWithCosID (choiceCosID, _objQAOptionB.position);
                        if(dist < 80f)//本选项选中
                        {
                            onPressOption(1);
                        }
                        else//本选项没选中
                        {
                            onReleaseOption(1);
                        }
                    }
                    if(optionVisible[2])
                    {
                        dist = wlUtil.getDistanceWithCosID (choiceCosID, _objQAOptionC.position);
                        if(dist < 80f)//本选项选中
                        {
                            onPressOption(2);
                        }
                        else//本选项没选中
                        {
                            onReleaseOption(2);
                        }
                    }
                }

                //处理UIButton选中
                if(optionVisible[0] && wlUtil.getClickStatus(_objQAOptionA) == 1)
                {
                    // A UIButton click selects at once. The button is reset before judging so the
                    // same click is not read again next frame.
                    this._objQAOptionA.SendMessage("notifyReset");
                    onClickOption (0);
                }
                if(optionVisible[1] && wlUtil.getClickStatus(_objQAOptionB) == 1)
                {
                    this._objQAOptionB.SendMessage("notifyReset");
                    onClickOption (1);
                }
                if(optionVisible[2] && wlUtil.getClickStatus(_objQAOptionC) == 1)
                {
                    this._objQAOptionC.SendMessage("notifyReset");
                    onClickOption (2);
                }
             }
            else if (learningState == 10)
            {
                // Entry finishes after one frame with the facts page already set up by sceneInit.
                learningState = 1;
            }
            //入场动画
            else if (learningState == 20)
            {
                Vector2 offset = Vector2.zero;
                transCount += Time.deltaTime;
                // In the first 1.1 s the texture offset grows from 0 to 1.1, scrolling the old
                // text out.
                if(transCount < 1.1f)
                {
                    offset.x = transCount;
                    if(transitionForward == 0)
                    {
                        offset.x = -offset.x;
                    }
                    _objFactsContent.gameObject.renderer.material.mainTextureOffset = offset;
                }
                else
                {
                    if(transitionState == 0)
                    {
                        // The swap happens behind the scroll. Page 2 of book 3 loads facts word
                        // (3-1)*2 + 1 = 5.
                        _objFactsContent.gameObject.renderer.material.mainTexture = this._imgFactsContent[(this.learningID - 1) * 2 + (pageIndex-1)];
                        transitionState = 1;
                    }

                    // The offset restarts at transCount - 2, so at 1.5 s it is -0.5 and it reaches
                    // 0 at 2.0 s, scrolling the new text in from the other side.
                    offset.x = transCount - 1.0f-1.0f;
                    if(transitionForward == 0)
                    {
                        offset.x = -offset.x;
                    }
                    _objFactsContent.gameObject.renderer.material.mainTextureOffset = offset;

                    // Prev is hidden on page 1 only. Both button images reset, and the offset
                    // snaps to zero to clear any overshoot past 2.0.
                    if(transCount > 2.0f)
                    {
                        this.learningState = 1;

                        if(this.pageIndex == 1)
                        {
                            activeAllChilds(_objPrev, false);
                        }
                        else
                        {
                            activeAllChilds(_objPrev, true);
                        }
                        wlUtil.changeClickImage(_objPrev,0);
                        wlUtil.changeClickImage(_objNext,0);
                        _objFactsContent.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
                    }
                }
            }
            //转开动画
            else if(learningState == 30)
            {
                transCount += Time.deltaTime;
                if(transCount < 1.1f)
                {
                    // Vector3.Lerp clamps t to 1, so from 1.0 to 1.1 s the layouts hold their end
                    // positions.
                    _objFactsLayout.localPosition = Vector3.Lerp(posEnd, posLeft, transCount);
                    _objQALayout.localPosition = Vector3.Lerp(posRight, posEnd, transCount);
                }
                else
                {
                    // The hidden facts layout is moved back to centre so state 40 can start it
                    // from posLeft later.
                    this.learningState = 2;
                    activeAllChilds(_objFactsLayout, false);
                    _objFactsLayout.localPosition = posEnd;
                    _objQALayout.localPosition = posEnd;
                    wlUtil.changeClickImage(_objPrev,0);
                    wlUtil.changeClickImage(_objNext,0);
                }
            }
            //转回动画
            else if(learningState == 40)
            {
                // The reverse slide: facts come in from the left while the quiz leaves to the
                // right.
                transCount += Time.deltaTime;
                if(transCount < 1.1f)
                {
                    _objFactsLayout.localPosition = Vector3.Lerp(posLeft, posEnd, transCount);
                    _objQALayout.localPosition = Vector3.Lerp(posEnd, posRight, transCount);
                }
                else
                {
                    // State 1 needs no facts content change here because the facts textures were
                    // left on page 2.
                    this.learningState = 1;
                    activeAllChilds(_objQALayout, false);
                    _objFactsLayout.localPosition = posEnd;
                    _objQALayout.localPosition = posEnd;
                    wlUtil.changeClickImage(_objPrev,0);
                    wlUtil.changeClickImage(_objNext,0);
                }
            }
            //内容切换动画
            else if(learningState == 50)
            {
                Vector2 offset = Vector2.zero;
                transCount += Time.deltaTime;
                if(transCount < 1.1f)
                {
                    offset.x = transCount;
                    if(transitionForward == 0)
                    {
                        offset.x = -offset.x;
                    }
                    _objQAQuestion.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAOptionA.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAOptionB.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAOptionC.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAAnswer.gameObject.renderer.material.mainTextureOffset = offset;
                }
                else
                {
                    if(transitionState == 0)
                    {
                        // Question index as in onClickOption. Page 5 of book 1 gives 2, the third
                        // question.
                        int ansID = (this.learningID - 1) * 3 + (pageIndex - 2-1);
                        _objQAQuestion.gameObject.renderer.material.mainTexture = this._imgQAQuestion[ansID];
                        _objQAAnswer.gameObject.renderer.material.mainTexture = this._imgQAAnswer[ansID];
                        _objQAOptionA.gameObject.renderer.material.mainTexture = this._imgQAOptionA[ansID];
                        _objQAOptionB.gameObject.renderer.material.mainTexture = this._imgQAOptionB[ansID];
                        _objQAOptionC.gameObject.renderer.material.mainTexture = this._imgQAOptionC[ansID];
                        transitionState = 1;
                    }

                    // Same two-phase scroll as state 20, applied to the question, all options and
                    // the answer together.
                    offset.x = transCount-1.0f-1.0f;
                    if(transitionForward == 0)
                    {
                        offset.x = -offset.x;
                    }
                    _objQAQuestion.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAOptionA.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAOptionB.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAOptionC.gameObject.renderer.material.mainTextureOffset = offset;
                    _objQAAnswer.gameObject.renderer.material.mainTextureOffset = offset;

                    if(transCount > 2.0f)
                    {
                        this.learningState = 2;

                        // Next is hidden on the last page, 5, which is a fixed 2 facts plus 3 quiz
                        // pages.
                        if(this.pageIndex == 5)
                        {
                            activeAllChilds(_objNext, false);
                        }
                        else
                        {
                            activeAllChilds(_objNext, true);
                        }
                        wlUtil.changeClickImage(_objPrev,0);
                        wlUtil.changeClickImage(_objNext,0);
                        _objQAQuestion.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
                        _objQAOptionA.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
                        _objQAOptionB.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
                        _objQAOptionC.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
                        _objQAAnswer.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
                    }
                }
            }
        }
        // Page buttons respond only while the scene runs and in the idle states 0, 1 and 2, so no
        // turn can start while a slide or content change is running, nor once Home has ended the scene.
        if(sceneState == 0 && learningState <= 2)
        {
            // Page buttons use a wider range of 120 than the options' 80. Prev and Next are
            // checked only while active, since the last-page and first-page states hide them.
            if(choiceCosID > 0)
            {
                float dist = wlUtil.getDistanceWithCosID (choiceCosID, _objHome.position);
                // Home is always checked, as no state hides it.
                if(dist < 120f)//本选项选中
                {
                    onPressButton(0);
                }
                else//本选项没选中
                {
                    onReleaseButton(0);
                }
    
                // gameObject.active is the legacy flag that activeAllChilds sets through
                // SetActiveRecursively.
                if(_objPrev.gameObject.active)
                {
                    dist = wlUtil.getDistanceWithCosID (choiceCosID, _objPrev.position);
                    if(dist < 120f)//本选项选中
                    {
                        onPressButton(1);
                    }
                    else//本选项没选中
                    {
                        onReleaseButton(1);
                    }
                }

                if(_objNext.gameObject.active)
                {
                    dist = wlUtil.getDistanceWithCosID (choiceCosID, _objNext.position);
                    if(dist < 120f)//本选项选中
                    {
                        onPressButton(2);
                    }
                    else//本选项没选中
                    {
                        onReleaseButton(2);
                    }
                }
            }
            // Clicks from a UIButton bypass the hold timer. Only Home is sent notifyReset here.
            if(wlUtil.getClickStatus (_objHome) == 1)
            {
                wlUtil.changeClickImage(_objHome,1);
                _objHome.SendMessage("notifyReset");
                onClickButton (0);
            }
            // A click on the hidden Prev or Next can still be read here. It is guarded only by
            // sceneState and the idle states.
            if(wlUtil.getClickStatus (_objPrev) == 1)
            {
                wlUtil.changeClickImage(_objPrev,1);
                onClickButton (1);
            }
            if(wlUtil.getClickStatus (_objNext) == 1)
            {
                wlUtil.changeClickImage(_objNext,1);
                onClickButton (2);
            }
        }
	}

	#endregion


    #region Implements interface
    /// <summary>
    /// Needs learningID from setSceneValue first. It fills both layouts for page 1, shows only the
    /// facts layout, hides Prev, and clears all hold counters and scroll offsets.
    /// </summary>
    public void sceneInit()
    {
        choiceCosID = 0;
        Vector3 scale = Vector3.zero;
        // Background and board share the index learningID % 3, giving 0, 1 or 2.
        int bgID = this.learningID % 3;
        _objBG.gameObject.renderer.material.mainTexture = _imgBG[bgID];


        _objFactsBoard.gameObject.renderer.material.mainTexture = _imgFactsBoard[bgID];
        // The adult, child and title images are shared with the quiz layout further down.
        _objFactsAdult.gameObject.renderer.material.mainTexture = _imgFactsAdult[learningID - 1];
        _objFactsChild.gameObject.renderer.material.mainTexture = _imgFactsChild[learningID - 1];
        _objFactsTitle.gameObject.renderer.material.mainTexture = _imgFactsTitle[learningID - 1];
        _objFactsContent.gameObject.renderer.material.mainTexture = _imgFactsContent[(this.learningID - 1) * 2];
        _objFactsPic1.gameObject.renderer.material.mainTexture = _imgFactsPic1[learningID - 1];
        // Scales each picture to its texture's pixel size divided by 10, so a 512 by 256 image
        // gives a scale of (51.2, 1, 25.6).
        scale.x = _imgFactsPic1[learningID - 1].width / 10.0f;
        scale.y = 1.0f;
        scale.z = _imgFactsPic1[learningID - 1].height / 10.0f;
        _objFactsPic1.localScale = scale;
        _objFactsPic2.gameObject.renderer.material.mainTexture = _imgFactsPic2[learningID - 1];
        scale.x = _imgFactsPic2[learningID - 1].width / 10.0f;
        scale.y = 1.0f;
        scale.z = _imgFactsPic2[learningID - 1].height / 10.0f;
        _objFactsPic2.localScale = scale;


        _objQABoard.gameObject.renderer.material.mainTexture = _imgQABoard[bgID];
        _objQAAdult.gameObject.renderer.material.mainTexture = _imgFactsAdult[learningID - 1];
        _objQAChild.gameObject.renderer.material.mainTexture = _imgFactsChild[learningID - 1];
        _objQATitle.gameObject.renderer.material.mainTexture = _imgFactsTitle[learningID - 1];
        _objQAQuestion.gameObject.renderer.material.mainTexture = this._imgQAQuestion[(this.learningID - 1) * 3];
        _objQAAnswer.gameObject.renderer.material.mainTexture = this._imgQAAnswer[(this.learningID - 1) * 3];
        _objQAOptionA.gameObject.renderer.material.mainTexture = this._imgQAOptionA[(this.learningID - 1) * 3];
        _objQAOptionB.gameObject.renderer.material.mainTexture = this._imgQAOptionB[(this.learningID - 1) * 3];
        _objQAOptionC.gameObject.renderer.material.mainTexture = this._imgQAOptionC[(this.learningID-1) * 3];

        // Prev starts hidden because the scene opens on page 1.
        activeAllChilds(_objFactsLayout, true);
        activeAllChilds(_objQALayout, false);
        activeAllChilds(_objPrev, false);
        activeAllChilds(_objNext, true);
        activeAllChilds(_objQAResult[0], false);
        activeAllChilds(_objQAResult[1], false);
        activeAllChilds(_objQAResult[2], false);
        activeAllChilds(_objQAAnswer, false);

        wlUtil.changeClickImage(_objHome,0);
        wlUtil.changeClickImage(_objPrev,0);
        wlUtil.changeClickImage(_objNext,0);
        _objHomeCount = _objPrevCount = _objNextCount = 0;
        _objOptionCount[0] = _objOptionCount[1] = _objOptionCount[2] = 0;
        // Resets the page, but learningState is reset only by sceneStart, so sceneStart must
        // follow for a fresh run.
        this.pageIndex = 1;

        // Clears any offset left from a scroll interrupted by Home.
        _objFactsContent.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
        _objQAQuestion.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
        _objQAOptionA.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
        _objQAOptionB.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
        _objQAOptionC.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
        _objQAAnswer.gameObject.renderer.material.mainTextureOffset = Vector2.zero;


    }

    public void sceneStart()
    {
        // Makes Update process the scene. learningState 0 makes its first frame enter the facts
        // page.
        sceneState = 0; //运行中
        learningState = 0;
    }

    public bool isSceneFinish()
    {
        return (sceneState == 1);
    }

    /// <summary>
    /// Ignores index and stores val as the book number. It must be 1 to 9 and be set before
    /// sceneInit.
    /// </summary>
    public void setSceneValue(int index, int val)
    {
        this.learningID = val;
    }

    public int getSceneValue(int index)
    {
        // Always returns 0 for any index.
        return 0;
    }

    #endregion
}
