/*
 * Runs the spinner-customization screen, where the player picks a sprite for each of four cloth
 * slots, spins the preview by dragging, and opens reward boxes. OnInit finds the child objects,
 * sets up the item pool and tabs, draws the saved cloth, and subscribes to the box countdown. Each
 * tab calls ShowScrollView, which refills the looping list from the pool; tapping an unlocked
 * entry writes the sprite path into Player.main.customCloth and redraws that slot. Drag input
 * gathered by OnMouseMove feeds speed, which Update decays by Player.main.resistance and turns
 * into rotation and music pitch. Opening a box runs ShowOpenBox, then ShowAni, then OnAniOver in
 * that order.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustonClothPanel : PanelLogic, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// The four cloth slots; each one picks the sprite set and unlock limit used by ShowScrollView.
    /// </summary>
    private enum ClothType { ClothBase, ClothA, ClothB, ClothC}
    private Image clothBase;
    private Image clothA;
    /// <summary>
    /// Slots B and C draw the same sprite into three images each, through BindImages.
    /// </summary>
    private Image[] clothBs;
    private Image[] clothCs;
    /// <summary>
    /// Written by ShowScrollView, and read again by the item tap handlers at the moment of the
    /// click.
    /// </summary>
    private ClothType selectedClothType;

    private GameObject spriRoot;
    private LoopHorizontalScrollRect loopScrollRect;

    private GameObject main;
    /// <summary>
    /// Screen centre in pixels, used by OnMouseMove to find which quadrant the pointer is in.
    /// </summary>
    private Vector3 screenOffset;

    private GameObject itemRoot;
    private Image rewardA;
    private Image rewardB;
    private Image rewardC;

    private GameObject openBox;
    private GameObject BGRoot;
    private Button taba;
    private Button tabb;
    private Button tabc;
    private Button openBoxbtn;
    private Text timer;

    /// <summary>
    /// Degrees added to Main's z rotation each frame; the sign gives the direction, and OnMouseMove
    /// clamps it to ±Player.main.maxSpeed.
    /// </summary>
    private float speed;
    private Vector3 lastPoint;
    private Vector3 currentPoint;
    private Vector3 offSet;
    private Vector3 mouse;
    /// <summary>
    /// Set to +1 or -1 by OnMouseMove for each frame of dragging.
    /// </summary>
    private float dir;
    /// <summary>
    /// True only between a press on the object named CloseUpgrate and the next pointer release.
    /// </summary>
    private bool isMouseDown;

    /// <summary>
    /// Tab that the opened reward flies to; set in ShowOpenBox's image callbacks and read by
    /// OnAniOver.
    /// </summary>
    private GameObject aniTarget;


    public CustonClothPanel() : base("CustonClothPanel")
    {
    }

    protected override void OnInit()
    {
        SoundControl.Instance.PlaySoundBG("fidget_sounds/fidget_loop_01", 0f);
        openBox = gameObject.FindChild("OpenBox");
        spriRoot = gameObject.FindChild("SpriRoot");
        BGRoot = gameObject.FindChild("BGRoot");
        openBoxbtn = gameObject.FindChild<Button>("OpenBoxbtn");
        taba = gameObject.FindChild<Button>("SpinnerClothTabA");
        tabb = gameObject.FindChild<Button>("SpinnerClothTabB");
        tabc = gameObject.FindChild<Button>("SpinnerClothTabC");
        timer = gameObject.FindChild<Text>("Timer");

        isMouseDown = false;

        clothBase = gameObject.FindChild<Image>("Main");
        main = gameObject.FindChild("Main");
        // Uses integer halves, so a 1081-pixel-wide screen gives a centre x of 540.
        screenOffset = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        clothA = gameObject.FindChild<Image>("A");
        clothBs = new Image[3];
        clothBs[0] = gameObject.FindChild<Image>("B1");
        clothBs[1] = gameObject.FindChild<Image>("B2");
        clothBs[2] = gameObject.FindChild<Image>("B3");

        clothCs = new Image[3];
        clothCs[0] = gameObject.FindChild<Image>("C1");
        clothCs[1] = gameObject.FindChild<Image>("C2");
        clothCs[2] = gameObject.FindChild<Image>("C3");

        itemRoot = gameObject.FindChild("ItemRoot");
        rewardA = gameObject.FindChild<Image>("rewardA");
        rewardB = gameObject.FindChild<Image>("rewardB");
        rewardC = gameObject.FindChild<Image>("rewardC");

        // The pool has to exist before the first tab action runs on the next lines, because
        // ShowScrollView pops its items from this pool.
        PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.SpriRoot2, spriRoot, false);

        loopScrollRect = gameObject.FindChild<LoopHorizontalScrollRect>("LoopScroll");
        // Runs the first action that BindTab returns for the four tabs, which opens the list with
        // the base-cloth entries.
        InitTabs()[0]();
        SetBase();
        SetClothA();
        SetClothB();
        SetClothC();
        BindButton(openBoxbtn, () =>
        {
            ShowAni();
        }, ButtonAniType.shake);
        // The countdown row shows only while another box is pending.
        timer.transform.parent.gameObject.SetActive(Player.main.CheckHaveNextBox());
        timer.text = UtilTools.TimeFormatWithoutHour(Player.main.GetLeftTime());
        BindButton("Back", () =>
        {
            SoundControl.Instance.PlaySound("button_click", 1f);
            UIManager.CreatePanel<UpgradePanel>();
            HideSelf();
        });
        // Subscribed here and removed in OnClose; the handler then updates the countdown text with
        // each tick.
        Player.main.nextTimerDelegate.AppendCalls(OnNextTimerChande);
    }

    void OnNextTimerChande(params object[] args)
    {
        // The first argument is taken as an int count of seconds left.
        int time = (int)args[0];
        timer.text = UtilTools.TimeFormatWithoutHour(time);
    }

    protected override void OnOpen(params object[] showParams)
    {
        // Any open parameter at all causes the box reward to be shown.
        if (showParams.Length > 0)
        {
            ShowOpenBox();
        }
    }

    protected override void OnClose(bool pushSelf)
    {
        // After closing, the main game panel redraws its cloth from the selection made here, if
        // that panel exists.
        Player.main.nextTimerDelegate.RemoveCalls(OnNextTimerChande);
        var script = UIManager.GetPanelScript<MainGamePanel>();
        if (script != null)
        {
            script.SetCloth();
        }
    }

    private void ShowScrollView(ClothType clothType)
    {
        selectedClothType = clothType;
        LoopScrollManager.Clear(loopScrollRect);
        // The base slot has 5 entries and the other slots have 21. The callbacks fill an item,
        // return it to the pool, and pop a new one.
        LoopScrollManager.Start(loopScrollRect, selectedClothType == ClothType.ClothBase ? 5 : 21, (item, index) =>
        {
            var spriImage = item.gameObject.FindChild<Image>("SpriImage");
            var locked = item.gameObject.FindChild("Locked");
            string targetsprite = string.Empty;
            string bundlepath = string.Empty;
            // Stays 4 for the base slot, so all five base entries (index 0–4) are unlocked.
            var unlocharindex = 4;
            switch (selectedClothType)
            {
                case ClothType.ClothBase:
                    // For example, index 3 gives "CustomSpinner/Base/body_6003a", and the same
                    // path is used both to load and to save.
                    targetsprite = UtilTools.StringBuilder("CustomSpinner/", "Base/body_60", index.ToString("00"), "a");
                    bundlepath = targetsprite;
                    break;
                case ClothType.ClothA:
                    targetsprite = UtilTools.StringBuilder("CustomSpinner/", "A/center_40", index.ToString("00"), "a");
                    if (index == 0)
                    {
                        // Index 0 loads from a path without the trailing "a":
                        // "CustomSpinner/A/center_4000". The saved value is still targetsprite,
                        // "CustomSpinner/A/center_4000a".
                        bundlepath = UtilTools.StringBuilder("CustomSpinner/", "A/center_400", index);
                    }
                    else
                    {
                        bundlepath = targetsprite;
                    }
                    unlocharindex = Player.main.UnLockA;
                    break;
                case ClothType.ClothB:
                    targetsprite = UtilTools.StringBuilder("CustomSpinner/", "B/knees_30", index.ToString("00"), "a");
                    if (index == 0)
                    {
                        bundlepath = UtilTools.StringBuilder("CustomSpinner/", "B/knees_300", index);
                    }
                    else
                    {
                        bundlepath = targetsprite;
                    }
                    unlocharindex = Player.main.UnLockB;
                    break;
                case ClothType.ClothC:
                    targetsprite = UtilTools.StringBuilder("CustomSpinner/", "C/legs_20", index.ToString("00"), "a");
                    if (index == 0)
                    {
                        bundlepath = UtilTools.StringBuilder("CustomSpinner/", "C/legs_200", index);
                    }
                    else
                    {
                        bundlepath = targetsprite;
                    }
                    unlocharindex = Player.main.UnLockC;
                    break;
            }

            // Entries up to and including the unlock index can be picked. With UnLockA = 2,
            // entries 0, 1 and 2 are open and 3–20 show the lock.
            if (unlocharindex >= index)
            {
                locked.gameObject.SetActive(false);
                // The item's button is bound only after the image loads, so an entry whose image
                // has not loaded yet cannot be selected.
                BindImage(spriImage, bundlepath, () =>
                {
                    spriImage.gameObject.SetActive(true);
                    BindButton(spriImage.gameObject.GetComponent<Button>(), () =>
                    {
                        SoundControl.Instance.PlaySound("select_skin_neg", 1f);
                        // The switch reads the field as it is when the item is clicked, while
                        // targetsprite was captured when the item was filled.
                        switch (selectedClothType)
                        {
                            case ClothType.ClothBase:
                                Player.main.customCloth.ClothBase = targetsprite;
                                SetBase();
                                break;
                            case ClothType.ClothA:
                                Player.main.customCloth.ClothA = targetsprite;
                                SetClothA();
                                break;
                            case ClothType.ClothB:
                                Player.main.customCloth.ClothB = targetsprite;
                                SetClothB();
                                break;
                            case ClothType.ClothC:
                                Player.main.customCloth.ClothC = targetsprite;
                                SetClothC();
                                break;
                        }
                    }, ButtonAniType.shake);
                });
            }
            else
            {
                locked.gameObject.SetActive(true);
                spriImage.gameObject.SetActive(false);
            }
        }, (item, index) =>
        {
            // Recycled items go back into the pool created in OnInit.
            PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.SpriRoot2, item.gameObject);
        }, () =>
        {
            return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.SpriRoot2);
        }, null);
    }

    private List<Action> InitTabs()
    {
        ToggleTab[] toggleTabs = new ToggleTab[4];
        toggleTabs[0] = new ToggleTab()
        {
            m_TabBtn = gameObject.FindChild<Button>("SpinnerClothTab"),
            m_ToggleAction = () =>
            {
                ShowScrollView(ClothType.ClothBase);
            }
        };
        // Each tab's "Active" image is looked up under its own button and handed to BindTab
        // together with the button and its action.
        toggleTabs[0].m_ActiveObj = toggleTabs[0].m_TabBtn.gameObject.FindChild<Image>("Active");

        toggleTabs[1] = new ToggleTab()
        {
            m_TabBtn = taba,
            m_ToggleAction = () =>
            {
                ShowScrollView(ClothType.ClothA);
            }
        };
        toggleTabs[1].m_ActiveObj = toggleTabs[1].m_TabBtn.gameObject.FindChild<Image>("Active");
        toggleTabs[2] = new ToggleTab()
        {
            m_TabBtn = tabb,
            m_ToggleAction = () =>
            {
                ShowScrollView(ClothType.ClothB);
            }
        };
        toggleTabs[2].m_ActiveObj = toggleTabs[2].m_TabBtn.gameObject.FindChild<Image>("Active");
        toggleTabs[3] = new ToggleTab()
        {
            m_TabBtn = tabc,
            m_ToggleAction = () =>
            {
                ShowScrollView(ClothType.ClothC);
            }
        };
        toggleTabs[3].m_ActiveObj = toggleTabs[3].m_TabBtn.gameObject.FindChild<Image>("Active");

        return BindTab(toggleTabs);
    }

    private void SetBase()
    {
        // The four Set methods load whatever paths Player.main.customCloth currently holds, so
        // they are called again after each selection.
        BindImage(clothBase, Player.main.customCloth.ClothBase);
    }

    private void SetClothA()
    {
        BindImage(clothA, Player.main.customCloth.ClothA);
    }

    private void SetClothB()
    {
        BindImages(clothBs, Player.main.customCloth.ClothB);
    }

    private void SetClothC()
    {
        BindImages(clothCs, Player.main.customCloth.ClothC);
    }
     
    void Update()
    {
        // Escape exits the game from this screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdManager.Instance.ExitGame();
        }

        if (isMouseDown)
        {
            OnMouseMove();
        }

        // When |speed| is above 10, speed drops by resistance×5 each frame; at 10 or below it
        // drops by resistance alone. Both paths stop at zero and never flip the sign. With
        // resistance 0.5, a speed of 12 goes to 9.5, then loses 0.5 per frame until it reaches 0.
        if (Mathf.Abs(speed) > 10)
        {
            if (speed > 0)
            {
                if (speed - Player.main.resistance * 5 > 0)
                {
                    speed -= Player.main.resistance * 5;
                }
                else
                {
                    speed = 0;
                }
            }
            else if (speed < 0)
            {
                if (speed + Player.main.resistance * 5 < 0)
                {
                    speed += Player.main.resistance * 5;
                }
                else
                {
                    speed = 0;
                }
            }
        }
        else
        {
            if (speed > 0)
            {
                if (speed - Player.main.resistance > 0)
                {
                    speed -= Player.main.resistance;
                }
                else
                {
                    speed = 0;
                }
            }
            else if (speed < 0)
            {
                if (speed + Player.main.resistance < 0)
                {
                    speed += Player.main.resistance;
                }
                else
                {
                    speed = 0;
                }
            }
        }

        // Rotating about the z axis applies the current speed as degrees for this frame.
        main.transform.Rotate(Vector3.forward * speed);
        float pitch = 1;
        // Pitch rises linearly as |speed|/20, so a speed of 30 gives 1.5, and it is capped at 3
        // above 60. Both rules give 3 at exactly 60, so there is no jump.
        if (Mathf.Abs(speed)>60)
        {
            pitch = 3;
        }
        else
        {
            pitch = Mathf.Abs(speed) / 20f;
        }
        SoundControl.Instance.SetBGPitch(pitch);
    }

    void OnMouseMove()
    {
        currentPoint = Input.mousePosition;
        // Pointer position relative to the screen centre, which decides the quadrant; offSet is
        // the movement since the last frame.
        mouse = currentPoint - screenOffset;
        offSet = currentPoint - lastPoint;
        // In each quadrant, dir is +1 when the drag runs counterclockwise around the centre and -1
        // when it runs clockwise. For diagonal moves, the larger of the x and y steps decides.
        // Every sign combination is covered, so dir is always set.
        if (mouse.x >= 0 && mouse.y >= 0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                dir = 1;
            }
            else if (offSet.x < 0 && offSet.y < 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = 1;
                else dir = -1;
            }
            else if (offSet.x >= 0 && offSet.y >= 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = -1;
                else dir = 1;
            }
            else if (offSet.x >= 0 && offSet.y < 0)
            {
                dir = -1;
            }
        }
        else if (mouse.x >= 0 && mouse.y < 0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = -1;
                else dir = 1;
            }
            else if (offSet.x < 0 && offSet.y < 0)
            {
                dir = -1;
            }
            else if (offSet.x >= 0 && offSet.y >= 0)
            {
                dir = 1;
            }
            else if (offSet.x >= 0 && offSet.y < 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = 1;
                else dir = -1;
            }
        }
        else if (mouse.x < 0 && mouse.y < 0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                dir = -1;
            }
            else if (offSet.x < 0 && offSet.y < 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = -1;
                else dir = 1;
            }
            else if (offSet.x >= 0 && offSet.y >= 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = 1;
                else dir = -1;
            }
            else if (offSet.x >= 0 && offSet.y < 0)
            {
                dir = 1;
            }
        }
        else if (mouse.x < 0 && mouse.y >= 0)
        {
            if (offSet.x < 0 && offSet.y >= 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = 1;
                else dir = -1;
            }
            else if (offSet.x < 0 && offSet.y < 0)
            {
                dir = 1;
            }
            else if (offSet.x >= 0 && offSet.y >= 0)
            {
                dir = -1;
            }
            else if (offSet.x >= 0 && offSet.y < 0)
            {
                if (Mathf.Abs(offSet.x) >= Mathf.Abs(offSet.y)) dir = -1;
                else dir = 1;
            }
        }
        // Drag length scaled by 0.05, so a 40-pixel move in one frame adds ±2 to speed.
        speed += Vector3.Distance(currentPoint, lastPoint) * dir*0.05f;
        if (speed > Player.main.maxSpeed) speed = Player.main.maxSpeed;
        if (speed < -Player.main.maxSpeed) speed = -Player.main.maxSpeed;
        // The current position becomes the reference for the next frame's delta.
        lastPoint = currentPoint;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // A drag only starts when the press lands on the object named CloseUpgrate. Seeding
        // lastPoint here keeps the first delta from being measured from an old position.
        if (eventData.pointerEnter.name.Equals("CloseUpgrate"))
        {
            isMouseDown = true;
            lastPoint = Input.mousePosition;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        isMouseDown = false;
    }

    public void ShowOpenBox()
    {
        openBox.gameObject.SetActive(true);
        // The reward is a sprite path, and its "A/", "B/" or "C/" part picks the preview image and
        // the tab it will fly to.
        var reward = Player.main.GetNextReward();
        if (reward.Contains("A/"))
        {
            BindImage(rewardA, reward, () =>
            {
                rewardA.gameObject.SetActive(true);
                // aniTarget is set in the load callback, so it holds whichever matching image
                // finished loading last.
                aniTarget = taba.gameObject;
            });
        }
        if (reward.Contains("B/"))
        {
            BindImage(rewardB, reward, () =>
            {
                rewardB.gameObject.SetActive(true);
                aniTarget = tabb.gameObject;
            });
        }

        if (reward.Contains("C/"))
        {
            BindImage(rewardC, reward, () =>
            {
                rewardC.gameObject.SetActive(true);
                aniTarget = tabc.gameObject;
            });
        }
    }

    private void ShowAni()
    {
        // The button is hidden first, so the box cannot be opened twice while the animation plays.
        openBoxbtn.gameObject.SetActive(false);
        openBox.GetComponent<Animator>().Play("OpenBagAnimation");
        // The 1.5-second delay lets the box animation play before the item starts to fly.
        TimerManager.AddDelayTimer("PlayerAni", 1.5f, (args) =>
        {
            OnAniOver();
            BGRoot.SetActive(false);
        });
    }

    void OnAniOver()
    {
        // Over 0.6 seconds the reward moves to the chosen tab and turns to 180° on z. When the
        // move ends, the box overlay closes.
        itemRoot.transform.DOMove(aniTarget.transform.position, 0.6f).OnComplete(() =>
        {
            openBox.gameObject.SetActive(false);
            BGRoot.SetActive(false);
        });
        itemRoot.transform.DORotate(new Vector3(0, 0, 180), 0.6f);
    }
}
