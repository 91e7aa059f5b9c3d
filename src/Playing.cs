using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Playing : MonoBehaviour {

    [Header("Block Setting")]
    public int blocksPerLine_x = 4;
    public int blocksPerLine_y = 4;
    public int ThemeNumber;
    public int ThemeHallNumber;
    public int PuzzleNumber;
    public int ThemeStartNumber;
    public int ThemeListTotal;
    public int ThemeLevel;
    public float defaultMoveDuration = 0.2f;
    public float shuffleMoveDuration = 0.1f;
    public Texture2D image;
    public int shuffleLength;
    public int empty_num;
    public bool Againgame_Flag;
    public bool HallClear_Flag;
    public int Star_Get_Total;

    [Header("Puzzle Setting")]
    public string txt_hall_information;
    public string txt_painting_title;

    [Header("UI Setting")]
    public GameObject slide;
    public GameObject slideNum;
    public Transform slide_box;
    public Image UI_BG;
    public Text UI_hall_information;
    public Text UI_painting_title;
    public Text UI_MoveCounter;
    public GameObject UI_CompleteLight;
    public List<GameObject> UI_CompleteStar;
    public List<Vector3> UI_CompleteStar_Position;
    public Text UI_key_total;
    public Transform ParticleBox;
    public GameObject ParticleBlock;
    public GameObject UI_POP_End;
    public List<GameObject> UI_POP_Star;
    public Text UI_POP_MoveCounter;
    
    public GameObject PrevPage;
    public GameObject HallPrevPage;
    public GameObject PopGameEnd;
    public GameObject PopPause;
    public GameObject PopHintPicture;
    public GameObject PopHintPictureAsking;
    public GameObject PopHintNumberAsking;

    public GameObject Playing_PreFabs;
    public int NextHallnumber = 1000;
    public GameObject Balloon1, Balloon2;
    public GameObject v1, v2;
    public GameObject PopTutorial;
    
    int puzzleBoxWidth = 440;

    private PuzzleState state;
    private Block emptyBlock, beforeBlock;
    private Block[,] blocks;
    private Queue<Block> inputs;
    private bool blockIsMoving;
    private int shuffleMovesRemaining;
    private Vector2Int prevShuffleOffset;
    private float Able_sqrValue;
    private List<GameObject> block_list = new List<GameObject>();
    private List<Vector3> block_position = new List<Vector3>();
    private List<Vector2Int> block_coord = new List<Vector2Int>();
    private List<GameObject> number_list = new List<GameObject>();

    private int move_counter;
    private bool hint_picture_flag;
    private bool hint_number_flag;

    [Header("Language Setting")]
    public List<Text> LanguageText;
    public List<GameObject> LanguageKeyTitle;
    public Font NanumFont;

    private enum PuzzleState { Solved, Shuffling, InPlay }

    public static Playing instance;
    void Awake()
    {
        instance = this;

        if (ThemeNumber == 0 && PuzzleNumber == 0)
        {
            PopTutorial.SetActive(true);
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                PopTutorial.transform.Find("ImgExplain").gameObject.SetActive(false);
                PopTutorial.transform.Find("ImgExplain_Korean").gameObject.SetActive(true);
            }
        }

        if (ThemeNumber >= 0 && ThemeNumber < 3)
        {
            ThemeLevel = 0;
        }else if(ThemeNumber >= 3 && ThemeNumber < 6)
        {
            ThemeLevel = 1;
        }else if(ThemeNumber >= 6 && ThemeNumber < 8)
        {
            ThemeLevel = 2;
        }

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            LanguageText[0].font = NanumFont;
            LanguageText[1].font = NanumFont;

            LanguageText[2].font = NanumFont;
            LanguageText[2].text = "지금 게임을 종료하고 \r\n '목록'으로 가실래요?";
            
            LanguageText[3].font = NanumFont;
            LanguageText[3].text = "'열쇠 1개'를 사용해서 \r\n '사진힌트'를 보실래요?";

            LanguageText[4].font = NanumFont;
            LanguageText[4].text = "'열쇠 2개'를 사용해서 \r\n '숫자힌트'를 보실래요?";

            LanguageKeyTitle[0].SetActive(false);
            LanguageKeyTitle[1].SetActive(true);
        }
    }

    void Update()
    {
        /************************************** GET KEY *********************************************/
        UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();

        /************************************* BACK KEY *********************************************/
        if (Input.GetKeyUp(KeyCode.Escape)) // 뒤로가기키 or 홈키
        {
            if (GetComponent<CanvasGroup>().alpha < 1) { return; }
            if (state != PuzzleState.InPlay) { return; }

            if (Entity.IsMoreGetKeyPop) { Global.instance.OnClick_ClosePopGetKey(); return; }
            if (Entity.IsPausePop) { OnClick_ClosePopPause(); return; }
            if (Entity.IsGameEndPop) { OnClick_Back_No(); return; }
            if (Entity.IsGameHintAskPop_Picture) { HintPictureAsking_No(); return; }
            if (Entity.IsGameHintAskPop_Number) { HintNumberAsking_No(); return; }
            if (Entity.IsGameHintPop_Picture) { OnClick_CloseHintPicture(); return; }

            OnClick_OpenPause();
        }

        if(GlobalValue.VideoAppear == 1)
        {
            v1.gameObject.SetActive(true);
            v2.gameObject.SetActive(true);

            Balloon1.gameObject.SetActive(false);
            Balloon2.gameObject.SetActive(false);
        }
        else
        {
            Balloon1.gameObject.SetActive(true);
            Balloon2.gameObject.SetActive(true);

            v1.gameObject.SetActive(false);
            v2.gameObject.SetActive(false);
        }
    }

    public void restart()
    {
        move_counter = 0;
        UI_MoveCounter.text = "步数 : 0";
        UI_POP_MoveCounter.text = "步数 : 0";
    }

    public void StartAction()
    {
        Rect rec = new Rect(0, 0, image.width, image.height);
        Transform PopHintImage = PopHintPicture.transform.Find("Inbox").Find("Image");
        PopHintImage.GetComponent<Image>().sprite = Sprite.Create(image, rec, new Vector2(1, 1));

        /*********** KEY *****************/
        UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();


        CreatePuzzle();
        state = PuzzleState.Solved;
    }

    void CreatePuzzle()
    {
        if (GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][PuzzleNumber] > 0)
        {
            Againgame_Flag = true;
        }

        UI_hall_information.text = txt_hall_information;
        UI_painting_title.text = txt_painting_title;

        blocks = new Block[blocksPerLine_x, blocksPerLine_y];
        Texture2D[,] imageSlices = ImagesSlicer.GetSlices(image, blocksPerLine_x, blocksPerLine_y);
        for (int y = 0; y < blocksPerLine_y; y++)
        {
            for (int x = 0; x < blocksPerLine_x; x++)
            {
                float Width = puzzleBoxWidth / blocksPerLine_x;

                Rect rec = new Rect(0, 0, imageSlices[x, y].width, imageSlices[x, y].height);
                

                GameObject blockObject = Instantiate(slide);
                blockObject.GetComponent<Image>().sprite = Sprite.Create(imageSlices[x, y], rec, new Vector2(1, 1));
                blockObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Width, Width);
                
                block_list.Add(blockObject);
                blockObject.transform.parent = slide_box;
                blockObject.transform.localScale = Vector3.zero;
                blockObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x * Width - (Width / 2) * (blocksPerLine_x - 1), -y * Width + (Width / 2) * (blocksPerLine_y - 1) + 0.1f, 0f);

                GameObject numberInstance = Instantiate(slideNum);
                numberInstance.transform.parent = blockObject.transform;
                numberInstance.transform.localScale = Vector3.zero;
                numberInstance.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(25f, -25f, 0f);
                numberInstance.GetComponent<Text>().text = block_list.Count.ToString();

                number_list.Add(numberInstance);

                Block block = blockObject.AddComponent<Block>();
                block.OnBlockPressed += PlayerMoveBlockInput;
                block.OnFinishingMoving += OnBlockFinishedMoving;
                block.Init(new Vector2Int(x, y));

                block_coord.Add(new Vector2Int(x, y));

                blocks[x, y] = block;
            }
        }

        Able_sqrValue = ((blocks[0, 0].transform.localPosition - blocks[1, 0].transform.localPosition).sqrMagnitude) + 0.1f;

        for (int i = 0; i < block_list.Count; i++)
        {
            block_position.Add(block_list[i].transform.localPosition);

            block_list[i].transform.localPosition = Vector3.zero;
            block_list[i].SetActive(true);
            block_list[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.05f * i);
            block_list[i].transform.DOLocalMove(block_position[i], 0.5f).SetEase(Ease.OutBack).SetDelay(0.05f * i);

            block_list[i].GetComponent<Block>().coord = block_coord[i];
        }


        emptyBlock = block_list[empty_num].GetComponent<Block>();
        block_list[empty_num].transform.SetSiblingIndex(blocksPerLine_x * blocksPerLine_y - 1);
        block_list[empty_num].transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.InBack).SetDelay(0.05f * blocksPerLine_x * blocksPerLine_y + 0.4f).OnComplete(CompleteCreate).OnStart(OnStartCreate);

        inputs = new Queue<Block>();
    }

    void OnStartCreate()
    {
        EffectSound.instance.GameSound(5);
    }

    void CompleteCreate()
    {
        emptyBlock.gameObject.AddComponent<Shadow>();

        emptyBlock.gameObject.GetComponent<Shadow>().effectDistance = new Vector2(6, -6);
        emptyBlock.gameObject.GetComponent<Shadow>().effectColor = new Color(0, 0, 0, 0.6f);
        Invoke("StartShuffle", 0.5f);
    }

    void PlayerMoveBlockInput(Block blockToMove)
    {
        if (state == PuzzleState.InPlay)
        {
            inputs.Enqueue(blockToMove);
            MakeNextPlayerMove();
        }
    }

    void MakeNextPlayerMove()
    {
        while (inputs.Count > 0 && !blockIsMoving)
        {
            MoveBlock(inputs.Dequeue(), defaultMoveDuration);
        }
    }

    void MoveBlock(Block blockToMove, float duration)
    {
        float moveDis = (blockToMove.transform.localPosition - emptyBlock.transform.localPosition).sqrMagnitude;

        if (moveDis <= Able_sqrValue)
        {
            EffectSound.instance.GameSound(0);
            beforeBlock = blockToMove;
            if (state == PuzzleState.InPlay)
            {
                move_counter++;
                UI_MoveCounter.text = "步数 : " + move_counter;
                UI_POP_MoveCounter.text = "步数 : " + move_counter;
            }
            
            blocks[blockToMove.coord.x, blockToMove.coord.y] = emptyBlock;
            blocks[emptyBlock.coord.x, emptyBlock.coord.y] = blockToMove;

            Vector2Int targetCoord = emptyBlock.coord;
            emptyBlock.coord = blockToMove.coord;
            blockToMove.coord = targetCoord;

            Vector3 targetPosition = emptyBlock.transform.position;
            emptyBlock.transform.position = blockToMove.transform.position;
            blockToMove.MoveToPosition(targetPosition, duration);

            blockIsMoving = true;
        }
    }

    void OnBlockFinishedMoving()
    {
        blockIsMoving = false;
        CheckIfSolved();

        if (state == PuzzleState.InPlay)
        {
            if (beforeBlock.IsAtStartingCoord())
            {
                EffectSound.instance.GameSound(Random.Range(6, 8));
                GameObject ParticleObject = Instantiate(ParticleBlock);
                ParticleObject.transform.parent = ParticleBox;
                ParticleObject.transform.position = beforeBlock.transform.position;
                ParticleObject.transform.localScale = new Vector3(1, 1, 1);
                ParticleObject.SetActive(true);
            }

            MakeNextPlayerMove();
        }
        else if (state == PuzzleState.Shuffling)
        {
            if (shuffleMovesRemaining > 0)
            {
                MakeNextShuffledMoving();
            }
            else
            {
                state = PuzzleState.InPlay;
            }
        }
    }

    void StartShuffle()
    {
        state = PuzzleState.Shuffling;
        shuffleMovesRemaining = shuffleLength;
        MakeNextShuffledMoving();
    }

    void MakeNextShuffledMoving()
    {
        Vector2Int[] offsets = { new Vector2Int(1, 0), new Vector2Int(-1, 0), new Vector2Int(0, 1), new Vector2Int(0, -1) };
        int offsetIndex = Random.Range(0, offsets.Length);

        for (int i = 0; i < offsets.Length; i++)
        {
            Vector2Int offset = offsets[(offsetIndex + i) % offsets.Length];
            if (offset != prevShuffleOffset * -1) 
            {
                Vector2Int moveBlockCoord = emptyBlock.coord + offset;

                if (moveBlockCoord.x >= 0 && moveBlockCoord.x < blocksPerLine_x && moveBlockCoord.y >= 0 && moveBlockCoord.y < blocksPerLine_y)
                {
                    MoveBlock(blocks[moveBlockCoord.x, moveBlockCoord.y], shuffleMoveDuration);
                    shuffleMovesRemaining--;
                    prevShuffleOffset = offset;
                    break;
                }
            }
        }
    }

    // 퍼즐 맞춤?
    void CheckIfSolved()
    {
        foreach (Block block in blocks)
        {
            if (!block.IsAtStartingCoord())
            {
                return;
            }
        }

        state = PuzzleState.Solved;

        if (move_counter <= shuffleLength + GameInformation.instance.Game_Star_Range[ThemeLevel])
        {
            Star_Get_Total = 3;
        }
        else if (shuffleLength + GameInformation.instance.Game_Star_Range[ThemeLevel] + 1 <= move_counter && move_counter <= shuffleLength + (GameInformation.instance.Game_Star_Range[ThemeLevel] * 2))
        {
            Star_Get_Total = 2;
        }
        else if (shuffleLength + (GameInformation.instance.Game_Star_Range[ThemeLevel] * 2) + 1 <= move_counter)
        {
            Star_Get_Total = 1;
        }

        GameInformation.instance.Save_Move_Total(move_counter);

        if (GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][PuzzleNumber] < Star_Get_Total)
        {
            GameInformation.instance.Save_Get_Star_Data(ThemeNumber, PuzzleNumber, Star_Get_Total);
            PrevPage.GetComponent<GameList>().ReLoad(PuzzleNumber);
        }

        /***********************************************/
        /*************** HALL CLEAR 체크 ***************/

        int hall_clear_total = 0;
        for (int i = ThemeStartNumber; i < ThemeStartNumber + ThemeListTotal; i++)
        {
            if (GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][i] == 0)
            {
                NextHallnumber = i;
                break;
            }
            else
            {
                hall_clear_total++;
            }
        }
        
        if(hall_clear_total == GameInformation.instance.Game_Hall_Infor[ThemeNumber][ThemeHallNumber] &&
            GameInformation.instance.Game_Current_Hall[ThemeNumber] < GameInformation.instance.Game_Hall_Infor[ThemeNumber].Count &&
            !Againgame_Flag)
        {
            GameInformation.instance.Save_Current_Hall_Data(ThemeNumber, GameInformation.instance.Game_Current_Hall[ThemeNumber] + 1);
            
            HallPrevPage.GetComponent<ArtMuseum>().NextHallAnkler();

            HallClear_Flag = true;
        }

        for (int i = 0; i < number_list.Count; i++)
        {
            number_list[i].transform.DOScale(Vector3.zero, 0.6f).SetEase(Ease.InBack);
        }

        emptyBlock.gameObject.transform.localScale = new Vector3(0, 0, 0);
        emptyBlock.gameObject.SetActive(true);
        UI_CompleteLight.SetActive(true);
        UI_CompleteLight.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(1.5f);
        emptyBlock.gameObject.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 0.7f).SetEase(Ease.OutExpo).SetDelay(0.5f).OnStart(CompleteEmptyblockScale);
        emptyBlock.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.InExpo).SetDelay(1.2f).OnComplete(emptyBlockFinish);
    }

    void CompleteEmptyblockScale()
    {
        EffectSound.instance.GameSound(8);
    }

    void emptyBlockFinish()
    {
        EffectSound.instance.GameSound(9);
        EffectSound.instance.GameSound(Random.Range(10, 13));

        EndEffectStart();
        emptyBlock.gameObject.GetComponent<Shadow>().enabled = false;
        slide_box.parent.GetComponent<Animator>().Play("SlideBox");

        Invoke("OpenPopEnd", 1f);
    }

    void EndEffectStart()
    {
        for (int i = 0; i < UI_CompleteStar.Count; i++)
        {
            float DelayTime = Random.Range(0.1f, 0.3f);
            UI_CompleteStar[i].transform.DOLocalMove(UI_CompleteStar_Position[i], 0.7f).SetEase(Ease.OutExpo).SetDelay(DelayTime);
            UI_CompleteStar[i].transform.DORotate(new Vector3(0, 0, 360), 0.7f, RotateMode.WorldAxisAdd).SetDelay(0.3f);
            UI_CompleteStar[i].transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetDelay(DelayTime + 0.1f);
            UI_CompleteStar[i].GetComponent<Image>().DOFade(0, 0.5f).SetDelay(DelayTime + 0.1f);
        }
    }

    /********************  PopGameEnd *************************/

    public void MoveNextGame()
    {
        if (HallClear_Flag)
        {
            bool AlreadyReward = true;
            for (int i = 0; i < GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber].Count; i++)
            {
                if (GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][i] == 0)
                {
                    AlreadyReward = false;
                    break;
                }
            }

            if (AlreadyReward)
            {
                int HallReward = GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1;

                PopThemeClear PopThemeClearScript = GameObject.Find("Canvas").transform.Find("PopThemeClear").GetComponent<PopThemeClear>();
                PopThemeClearScript.ThemeNumber = ThemeNumber;
                PopThemeClearScript.ThemeName = GameInformation.instance.Game_Theme_Name[ThemeNumber];
                
                if (GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward] > 0)
                {
                    PopThemeClearScript.getkey_flag = true;
                    PopThemeClearScript.getkey_total = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward];
                    PopThemeClearScript.Hall_obj = HallPrevPage;
                }

                GameObject.Find("Canvas").transform.Find("PopThemeClear").gameObject.SetActive(true);
                StartCoroutine(CloseThisPage(HallPrevPage));
                Destroy(PrevPage);
            }
            else
            {
                int HallReward = GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1;

                PopHallClear PopHallClearScript = GameObject.Find("Canvas").transform.Find("PopHallClear").GetComponent<PopHallClear>();
                PopHallClearScript.HallName = Global.instance.HallName(ThemeHallNumber);

                if (GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward] > 0)
                {
                    PopHallClearScript.getkey_flag = true;
                    PopHallClearScript.getkey_total = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward];
                    PopHallClearScript.Hall_obj = HallPrevPage;
                }

                GameObject.Find("Canvas").transform.Find("PopHallClear").gameObject.SetActive(true);
                StartCoroutine(CloseThisPage(HallPrevPage));
                Destroy(PrevPage);
            }
            return;
        }
        else
        {
            if (NextHallnumber == 1000)
            {
                if (PuzzleNumber == ThemeStartNumber + ThemeListTotal - 1)
                {
                    StartCoroutine(CloseThisPage(PrevPage));
                }
                else
                {
                    int Next = PuzzleNumber + 1;
                    
                    StartCoroutine(CloseThisPage(PrevPage));
                    PrevPage.GetComponent<GameList>().moveNext(Next);
                }
            }
            else
            {
                StartCoroutine(CloseThisPage(PrevPage));
                PrevPage.GetComponent<GameList>().moveNext(NextHallnumber);
            }
        }

        if(ThemeNumber != 0)
        {
            Entity.IsRateUsAble_Number++;
            PlayerPrefs.SetInt("IsRateUsAble_Number", Entity.IsRateUsAble_Number);
        }
        
        if (Entity.IsRateUsAble_Number % 3 == 0 && ThemeNumber != 0)
        {
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                AdsControl.Instance.showAds();
            }
        }
    }

    void OpenPopEnd()
    {
        UI_POP_End.SetActive(true);
        UI_POP_End.transform.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.7f), 0.3f);
        UI_POP_End.transform.Find("Inbox").transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(CompletePopEnd);

        Camera.main.GetComponent<Service>().CallShowAds();
    }

    void CompletePopEnd()
    {
        StartCoroutine("StarEffecter");
    }

    IEnumerator StarEffecter()
    {
        Global.instance.Total_Stars();
        Global.instance.Achievement_Stars(GameInformation.instance.Game_Star_Total);

        Global.instance.Achievement_Move(GameInformation.instance.Game_Move_Total);

        if(move_counter >= 1000)
        {
            Global.instance.Achievement_Maze();
        }

        if(Star_Get_Total == 3)
        {
            EffectSound.instance.GameSound(13);
            EffectSound.instance.GameSound(6);
            UI_POP_Star[0].SetActive(true);

            yield return new WaitForSeconds(0.3f);
            EffectSound.instance.GameSound(13);
            EffectSound.instance.GameSound(6);
            UI_POP_Star[1].SetActive(true);

            yield return new WaitForSeconds(0.3f);
            EffectSound.instance.GameSound(13);
            EffectSound.instance.GameSound(6);
            UI_POP_Star[2].SetActive(true);
        }
        else
        {
            if (Star_Get_Total == 2)
            {
                EffectSound.instance.GameSound(13);
                EffectSound.instance.GameSound(6);
                UI_POP_Star[0].SetActive(true);

                yield return new WaitForSeconds(0.3f);
                EffectSound.instance.GameSound(13);
                EffectSound.instance.GameSound(6);
                UI_POP_Star[1].SetActive(true);
            }
            else
            {
                if (Star_Get_Total == 1)
                {
                    EffectSound.instance.GameSound(13);
                    EffectSound.instance.GameSound(6);
                    UI_POP_Star[0].SetActive(true);
                }
            }
        }
    }

    public void OnClick_CloseTutorial()
    {
        PopTutorial.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(CompleteTurorialPop);
    }

    void CompleteTurorialPop()
    {
        PopTutorial.SetActive(false);
    }

    public void OnClick_OpenPause()
    {
        if (state == PuzzleState.Solved) { return; }

        Entity.IsPausePop = true;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(1);

        PopPause.SetActive(true);
        PopPause.transform.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.7f), 0.3f);
        PopPause.transform.Find("Inbox").transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
    }

    public void OnClick_ClosePopPause()
    {
        Entity.IsPausePop = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);

        PopPause.transform.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0.5f).SetDelay(0.2f).OnComplete(Complete_ClosePopPause);
        PopPause.transform.Find("Inbox").transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack);
    }

    void Complete_ClosePopPause()
    {
        PopPause.SetActive(false);
    }

    public void OpenHintPictureAsking()
    {
        if (state == PuzzleState.Solved) { return; }
        
        if (hint_picture_flag)
        {
            OnClick_OpenHintPicture();
        }
        else
        {
            if (GlobalValue.VideoAppear == 1)
            {
                Camera.main.GetComponent<Service>().CallVideo(2);
            }
            else
            {
                Entity.IsGameHintAskPop_Picture = true;
                EffectSound.instance.SystemSound(0);
                EffectSound.instance.SystemSound(1);

                PopHintPictureAsking.SetActive(true);
                PopHintPictureAsking.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                PopHintPictureAsking.transform.DOScale(Vector3.one, 0.5f);
                PopHintPictureAsking.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            }
        }
    }

    public void V1Use()
    {
        PopHintPictureAsking.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);

        hint_picture_flag = true;

        UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();
        Balloon1.SetActive(false);

        PopHintPictureAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Picture_Yes);
    }

    public void HintPictureAsking_No()
    {
        Entity.IsGameHintAskPop_Picture = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);
        PopHintPictureAsking.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);
        PopHintPictureAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Picture_No);
    }

    public void HintPictureAsking_Yes()
    {
        Entity.IsGameHintAskPop_Picture = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);
        PopHintPictureAsking.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);

        if (GameInformation.instance.Game_Key_Total >= 1)
        {
            hint_picture_flag = true;
            GameInformation.instance.Save_Key_Total(GameInformation.instance.Game_Key_Total - 1);
            UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();
            Balloon1.SetActive(false);

            PopHintPictureAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Picture_Yes);
        }
        else
        {
            Camera.main.GetComponent<Service>().CallShowToast("钥匙不足");
            PopHintPictureAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Picture_No);
        }
    }

    void Complete_Hint_Picture_No()
    {
        PopHintPictureAsking.SetActive(false);
    }

    void Complete_Hint_Picture_Yes()
    {
        PopHintPictureAsking.SetActive(false);
        OnClick_OpenHintPicture();
    }    

    public void OnClick_OpenHintPicture()
    {
        if (state == PuzzleState.Solved) { return; }

        Entity.IsGameHintPop_Picture = true;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(1);

        PopHintPicture.SetActive(true);
        PopHintPicture.transform.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.7f), 0.3f);
        PopHintPicture.transform.Find("Inbox").transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
    }

    public void OnClick_CloseHintPicture()
    {
        Entity.IsGameHintPop_Picture = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);

        PopHintPicture.transform.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0.5f).SetDelay(0.2f).OnComplete(Complete_ClosePopHintPicture);
        PopHintPicture.transform.Find("Inbox").transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack);
    }

    void Complete_ClosePopHintPicture()
    {
        PopHintPicture.SetActive(false);
    }

    public void OpenHintNumberAsking()
    {
        if (state == PuzzleState.Solved) { return; }

        if (!hint_number_flag)
        {
            if (GlobalValue.VideoAppear == 1)
            {
                Camera.main.GetComponent<Service>().CallVideo(3);
            }
            else
            {
                Entity.IsGameHintAskPop_Number = true;
                EffectSound.instance.SystemSound(0);
                EffectSound.instance.SystemSound(1);

                PopHintNumberAsking.SetActive(true);
                PopHintNumberAsking.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                PopHintNumberAsking.transform.DOScale(Vector3.one, 0.5f);
                PopHintNumberAsking.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            }
        }
    }

    public void V2Use()
    {
        Entity.IsGameHintAskPop_Number = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);
        PopHintNumberAsking.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);

        hint_number_flag = true;

        UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();

        Balloon2.SetActive(false);
        
        PopHintNumberAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Number_Yes);
    }

    public void HintNumberAsking_No()
    {
        Entity.IsGameHintAskPop_Number = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);
        PopHintNumberAsking.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);
        PopHintNumberAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Number_No);
    }

    public void HintNumberAsking_Yes()
    {
        Entity.IsGameHintAskPop_Number = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);
        PopHintNumberAsking.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);

        if (GameInformation.instance.Game_Key_Total >= 2)
        {
            hint_number_flag = true;
            GameInformation.instance.Save_Key_Total(GameInformation.instance.Game_Key_Total - 2);
            UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();
            Balloon2.SetActive(false);

            PopHintNumberAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Number_Yes);
        }
        else
        {
            Camera.main.GetComponent<Service>().CallShowToast("钥匙不足");
            PopHintNumberAsking.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Hint_Number_No);
        }
    }

    void Complete_Hint_Number_No()
    {
        PopHintNumberAsking.SetActive(false);
    }

    void Complete_Hint_Number_Yes()
    {
        PopHintNumberAsking.SetActive(false);
        OnClick_OpenHintNumber();
    }

    public void OnClick_OpenHintNumber()
    {
        EffectSound.instance.SystemSound(0);

        if (state == PuzzleState.Solved) { return; }

        for (int i = 0; i < number_list.Count; i++)
        {
            number_list[i].transform.DOScale(new Vector3(1, 1, 1), 0.7f).SetEase(Ease.OutBack);
        }
    }

    public void OnClickBack()
    {
        if (state == PuzzleState.Solved) { return; }

        Entity.IsGameEndPop = true;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(1);

        PopGameEnd.SetActive(true);
        PopGameEnd.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        PopGameEnd.transform.DOScale(Vector3.one, 0.5f);
        PopGameEnd.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
    }

    public void OnClick_Back_No()
    {
        Entity.IsGameEndPop = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);
        PopGameEnd.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f);
        PopGameEnd.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(Complete_Back_No);
    }

    void Complete_Back_No()
    { 
        PopGameEnd.SetActive(false);
    }

    public void OnClick_Back_Yes()
    {
        Entity.IsGameEndPop = false;
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(4);
        StartCoroutine(CloseThisPage(PrevPage));
    }

    public void OnClick_GO_Hall()
    {
        EffectSound.instance.SystemSound(0);

        if (HallClear_Flag)
        {
            bool AlreadyReward = true;
            for (int i = 0; i < GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber].Count; i++)
            {
                if (GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][i] == 0)
                {
                    AlreadyReward = false;
                    break;
                }
            }

            if (AlreadyReward)
            {
                int HallReward = GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1;
                
                PopThemeClear PopThemeClearScript = GameObject.Find("Canvas").transform.Find("PopThemeClear").GetComponent<PopThemeClear>();
                PopThemeClearScript.ThemeNumber = ThemeNumber;
                PopThemeClearScript.ThemeName = GameInformation.instance.Game_Theme_Name[ThemeNumber];

                if (GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward] > 0)
                {
                    PopThemeClearScript.getkey_flag = true;
                    PopThemeClearScript.getkey_total = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward];
                    PopThemeClearScript.Hall_obj = HallPrevPage;
                }

                GameObject.Find("Canvas").transform.Find("PopThemeClear").gameObject.SetActive(true);

            }
            else
            {
                int HallReward = GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1;

                PopHallClear PopHallClearScript = GameObject.Find("Canvas").transform.Find("PopHallClear").GetComponent<PopHallClear>();
                PopHallClearScript.HallName = Global.instance.HallName(ThemeHallNumber);

                if (GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward] > 0)
                {
                    PopHallClearScript.getkey_flag = true;
                    PopHallClearScript.getkey_total = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward];
                    PopHallClearScript.Hall_obj = HallPrevPage;
                }

                GameObject.Find("Canvas").transform.Find("PopHallClear").gameObject.SetActive(true);
            }
        }

        StartCoroutine(CloseThisPage(HallPrevPage));
        Destroy(PrevPage);
    }

    public void OnClick_GetKey()
    {
        if (state == PuzzleState.Solved) { return; }

        Global.instance.OnClick_OpenPopGetKey();
    }

    public void OnClick_Restart()
    {
        if(ThemeNumber != 0)
        {
            if (Random.Range(0, 2) == 0)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    AdsControl.Instance.showAds();
                }
            }
        }

        StartCoroutine(OpenPlayRoom(PuzzleNumber));
    }

    public void OnClick_Main()
    {
        StartCoroutine("CloseThisPageGoMain");
    }

    IEnumerator CloseThisPage(GameObject openPage)
    {
        EffectSound.instance.SystemSound(0);
        
        openPage.GetComponent<CanvasGroup>().alpha = 0;
        openPage.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        openPage.SetActive(true);

        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        yield return new WaitForSeconds(0.2f);
        
        openPage.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        openPage.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    IEnumerator CloseThisPageGoMain()
    {
        EffectSound.instance.SystemSound(0);

        GameObject openPage = GameObject.Find("Canvas").transform.Find("GameRoom").Find("Main").gameObject;
        openPage.GetComponent<Main>().Game_Room_Flag[ThemeNumber] = false;
        openPage.GetComponent<CanvasGroup>().alpha = 0;
        openPage.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        openPage.SetActive(true);

        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        yield return new WaitForSeconds(0.2f);

        openPage.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        openPage.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);

        Destroy(PrevPage);
        Destroy(HallPrevPage);
        Destroy(gameObject);
    }

    /// <summary>
    /// Builds, under GameRoom and still inactive, the Playing of puzzle index in a hall with all that
    /// it reads in Awake; the hall's GameList opens its puzzles through it too.
    /// </summary>
    public static Playing NewPlayRoom(GameObject Playing_PreFabs, int ThemeNumber, int ThemeHallNumber, int index, int ThemeStartNumber, int ThemeListTotal, GameObject HallPrevPage, GameObject PrevPage)
    {
        GameObject PlayObj = Instantiate(Playing_PreFabs);
        PlayObj.transform.parent = GameObject.Find("Canvas").transform.Find("GameRoom");
        PlayObj.transform.localPosition = Vector3.zero;
        PlayObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        Playing PlayScript = PlayObj.GetComponent<Playing>();

        PlayScript.ThemeNumber = ThemeNumber;
        PlayScript.ThemeHallNumber = ThemeHallNumber;
        PlayScript.PuzzleNumber = index;
        PlayScript.ThemeStartNumber = ThemeStartNumber;
        PlayScript.ThemeListTotal = ThemeListTotal;
        PlayScript.HallPrevPage = HallPrevPage;

        PlayScript.UI_BG.sprite = Resources.Load<Sprite>(GameInformation.instance.Game_Theme_Background[ThemeNumber]);
        PlayScript.image = Resources.Load<Texture2D>(GameInformation.instance.Game_All_Puzzle_Image[ThemeNumber][index]);
        PlayScript.blocksPerLine_x = GameInformation.instance.Game_Puzzle_X_Y_Total[ThemeNumber][index, 0];
        PlayScript.blocksPerLine_y = GameInformation.instance.Game_Puzzle_X_Y_Total[ThemeNumber][index, 1];
        PlayScript.shuffleLength = GameInformation.instance.Game_Puzzle_Shuffle_Counter[ThemeNumber][index];
        PlayScript.txt_hall_information = GameInformation.instance.Game_Theme_Name[ThemeNumber] + " : " + Global.instance.HallName(ThemeHallNumber) + " 大厅";
        PlayScript.txt_painting_title = "[ " + GameInformation.instance.Game_Puzzle_Title[ThemeNumber][index] + " ]";
        PlayScript.empty_num = Random.Range(0, PlayScript.blocksPerLine_x * PlayScript.blocksPerLine_y);

        PlayScript.PrevPage = PrevPage;
        PlayScript.Playing_PreFabs = Playing_PreFabs;

        return PlayScript;
    }

    IEnumerator OpenPlayRoom(int index)
    {
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(3);

        // 전실행 부분
        Playing PlayScript = NewPlayRoom(Playing_PreFabs, ThemeNumber, ThemeHallNumber, index, ThemeStartNumber, ThemeListTotal, HallPrevPage, PrevPage);
        GameObject PlayObj = PlayScript.gameObject;

        // 실행 부분
        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        if (HallClear_Flag)
        {
            bool AlreadyReward = true;
            for (int i = 0; i < GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber].Count; i++)
            {
                if (GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][i] == 0)
                {
                    AlreadyReward = false;
                    break;
                }
            }

            if (AlreadyReward)
            {
                int HallReward = GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1;

                PopThemeClear PopThemeClearScript = GameObject.Find("Canvas").transform.Find("PopThemeClear").GetComponent<PopThemeClear>();
                PopThemeClearScript.ThemeName = GameInformation.instance.Game_Theme_Name[ThemeNumber];
                PopThemeClearScript.ThemeNumber = ThemeNumber;
                PopThemeClearScript.Playing_obj = PlayObj;
                PopThemeClearScript.restart_flag = true;

                if (GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward] > 0)
                {
                    PopThemeClearScript.getkey_flag = true;
                    PopThemeClearScript.getkey_total = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward];
                    PopThemeClearScript.Hall_obj = HallPrevPage;
                }

                GameObject.Find("Canvas").transform.Find("PopThemeClear").gameObject.SetActive(true);
            }
            else
            {
                int HallReward = GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1;

                PopHallClear PopHallClearScript = GameObject.Find("Canvas").transform.Find("PopHallClear").GetComponent<PopHallClear>();
                PopHallClearScript.HallName = Global.instance.HallName(ThemeHallNumber);
                PopHallClearScript.Playing_obj = PlayObj;
                PopHallClearScript.restart_flag = true;

                if (GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward] > 0)
                {
                    PopHallClearScript.getkey_flag = true;
                    PopHallClearScript.getkey_total = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][HallReward];
                    PopHallClearScript.Hall_obj = HallPrevPage;
                }

                GameObject.Find("Canvas").transform.Find("PopHallClear").gameObject.SetActive(true);
            }
        }

        yield return new WaitForSeconds(0.2f);

        PlayObj.SetActive(true);
        PlayObj.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        PlayObj.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
        Destroy(gameObject);

        PlayScript.StartAction();
    }

    public void Update_key(int key_total)
    {
        StartCoroutine(Ani_Update_Key(key_total));
    }

    IEnumerator Ani_Update_Key(int count)
    {
        int past_key = GameInformation.instance.Game_Key_Total;

        float interval = 0.1f;
        if (count > 10)
        {
            interval = 0.03f;
        }

        for (int i = 0; i < count; i++)
        {
            past_key++;
            UI_key_total.text = past_key.ToString();
            EffectSound.instance.GameSound(19);
            yield return new WaitForSeconds(interval);
        }
        GameInformation.instance.Save_Key_Total(GameInformation.instance.Game_Key_Total + count);
        UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();
    }

    public void Update_Information()
    {
        UI_key_total.text = GameInformation.instance.Game_Key_Total.ToString();
    }
}
