// Builds scene 0 (logo) and scene 1 (game) from the game's own classes. Every object is built inactive, its fields
// set, then activated in an order where each Awake and OnEnable finds what it reads. Art is blank placeholders.
using System.Collections.Generic;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Both scenes are built in the same way: BuildLogo and BuildGame create every root inactive
    /// through Root, hang their parts on it, copy references into component fields and only then
    /// switch roots on. The helpers below the two builders make the UI pieces, audio and
    /// placeholder assets they share.
    /// </summary>
    public static class Scenes
    {
        public static void BuildLogo()
        {
            // Root returns the object inactive, so the tag and Camera are in place before anything
            // on it runs; the MainCamera tag is what Camera.main looks up.
            GameObject cam = Root("LogoCamera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();

            // A UI root gets a RectTransform, which its Panel, Label and Button children need in
            // order to be laid out.
            GameObject canvas = Root("LogoCanvas", true);
            LogoScript logo = canvas.AddComponent<LogoScript>();
            // Eight title images, each at zero scale.
            logo.gos = Letters(canvas, "TitleLetter", 8);
            logo.fadePanel = Panel(canvas, "FadePanel");
            logo.startColor = Color.black;
            logo.endColor = Color.clear;
            // The background starts inactive, but logo.worldBG and logo.world are still set,
            // because fields can hold references to inactive objects.
            GameObject bg = Panel(canvas, "WorldBackground", false);
            logo.worldBG = bg.GetComponent<Image>();
            logo.world = Panel(bg, "WorldFill").GetComponent<Image>();
            // The fill starts empty, at 0 of a 0 to 1 range.
            logo.world.fillAmount = 0;
            logo.loadingGo = Label(canvas, "LoadingText").gameObject;
            logo.timeToSkip = 0.5f;

            // The camera goes active before the canvas, so it is already active when LogoScript
            // first runs.
            cam.SetActive(true);
            canvas.SetActive(true);
        }

        public static void BuildGame()
        {
            // The main camera sits in a rig: MainCamPlayerFollower moves the rig, the level-end tweens turn the camera.
            GameObject rig = Root("CameraRig");
            // The camera is a child at local zero, so it sits 10 units back from the z = 0 plane
            // that Field builds everything on.
            rig.transform.position = new Vector3(0, 0, -10);
            // Child defaults to active, but it stays dormant until the rig root is switched on.
            GameObject camGo = Child(rig, "MainCamera", ui: false);
            camGo.tag = "MainCamera";
            Camera cam = camGo.AddComponent<Camera>();
            camGo.AddComponent<RatioChecker>().changeCamSize = true;
            MainCamPlayerFollower follower = rig.AddComponent<MainCamPlayerFollower>();
            follower.yOffset = 1;

            // Field.Build leaves f.root, f.character, f.explodeParticle and f.levelDesign
            // inactive; levelDesign is its own root and goes on in the first activation loop,
            // while f.root waits for f.Activate.
            FieldParts f = Field.Build();

            GameObject worldsGo = Root("InitializeWorlds");
            worldsGo.AddComponent<InitializeWorlds>();
            GameObject masterGo = Root("GameMaster");
            masterGo.AddComponent<GameMaster>();
            GameObject adsGo = Root("Advertisement");
            AdvertisementScript ads = adsGo.AddComponent<AdvertisementScript>();
            GameObject analyticsGo = Root("Analytics");
            analyticsGo.AddComponent<AnalyticsManager>();
            GameObject promoGo = Root("AlvaraPromoManager");
            promoGo.AddComponent<AlvaRaSDK>();
            promoGo.AddComponent<AlvaraPromoManager>();
            promoGo.AddComponent<AlvaraPromoEventListener>();

            GameObject managers = Root("Managers");
            // Every manager shares one GameObject, so all of them wake together when managers is
            // activated in the first loop.
            GameController gc = managers.AddComponent<GameController>();
            AstroManager astroManager = managers.AddComponent<AstroManager>();
            LifeManager life = managers.AddComponent<LifeManager>();
            DailyReward daily = managers.AddComponent<DailyReward>();
            KeySmithClass keySmith = managers.AddComponent<KeySmithClass>();
            StoreHandler storeHandler = managers.AddComponent<StoreHandler>();
            StoreScript store = managers.AddComponent<StoreScript>();
            CharacterCustomControl custom = managers.AddComponent<CharacterCustomControl>();
            Purchaser purchaser = managers.AddComponent<Purchaser>();
            PurchaseHandler purchase = managers.AddComponent<PurchaseHandler>();
            AchievementSystem achievements = managers.AddComponent<AchievementSystem>();
            RateUsHandler rate = managers.AddComponent<RateUsHandler>();
            QuitHandler quit = managers.AddComponent<QuitHandler>();
            CreditsHandler credits = managers.AddComponent<CreditsHandler>();
            WatchLaterHandler watchLater = managers.AddComponent<WatchLaterHandler>();
            ShareHandler share = managers.AddComponent<ShareHandler>();
            // No field keeps NativeShare; it is added here and nothing else sets it up.
            managers.AddComponent<NativeShare>();

            // Music and sounds.
            GameObject music = Root("Music");
            music.AddComponent<AudioSource>();
            AudioManager musicAudio = music.AddComponent<AudioManager>();
            // The music AudioManager holds menuMusic as its main clip and one clip per world in
            // clips, world0Music to world5Music.
            musicAudio.music = true;
            musicAudio.mainClip = Clip("menuMusic");
            // Six worlds: the same count is used for planet materials, backgrounds, rocket sprites
            // and side-panel icons below.
            for (int i = 0; i < 6; i++)
            {
                musicAudio.clips.Add(Clip("world" + i + "Music"));
            }
            music.AddComponent<MusicManager>();
            GameObject sounds = Root("Sounds");
            AudioLibrary al = sounds.AddComponent<AudioLibrary>();
            // Each sound is its own child object, named clip plus "Sound", with an AudioSource and
            // an AudioManager that each get a clip of that name.
            al.clickSound = Sound(sounds, "click");
            al.lifeSound = Sound(sounds, "life");
            al.starSound = Sound(sounds, "star");
            al.openCrateSound = Sound(sounds, "openCrate");
            al.boomSound = Sound(sounds, "boom");
            al.springBoingSound = Sound(sounds, "springBoing");
            al.changeWorldSound = Sound(sounds, "changeWorld");
            al.engineStartSound = Sound(sounds, "engineStart");
            al.engineEndSound = Sound(sounds, "engineEnd");
            al.flagSound = Sound(sounds, "flag");
            al.keySound = Sound(sounds, "key");
            al.rewardPanelSound = Sound(sounds, "rewardPanel");
            al.errorSound = Sound(sounds, "error");
            al.creditsSound = Sound(sounds, "credits");

            // The 3D planet turns inside the spinning world; its material and lighting change with the world.
            GameObject planet = Child(f.world, "Planet", ui: false);
            planet.AddComponent<MeshRenderer>();
            ChangeWorld cw = planet.AddComponent<ChangeWorld>();
            planet.AddComponent<WorldRotation3D>();
            WorldMaterialChanger wmc = planet.AddComponent<WorldMaterialChanger>();
            wmc.lighting = Child(planet, "Lighting", ui: false);
            wmc.lighting.AddComponent<MeshRenderer>();
            wmc.OffColor = Color.black;
            wmc.onColor = Color.white;
            wmc.lockColor = new Color(0.3f, 0.3f, 0.3f);
            // cw.lockColor takes the value of wmc.lockColor; Color is a struct, so changing one
            // later does not change the other.
            cw.world = f.world;
            cw.lockColor = wmc.lockColor;
            for (int i = 0; i < 6; i++)
            {
                // The materials are named world0 to world5, so the index matches the music clips
                // above.
                cw.mats.Add(new Material { name = "world" + i });
            }

            GameObject backgrounds = Root("Backgrounds");
            BackgroundChanger bc = backgrounds.AddComponent<BackgroundChanger>();
            // The sky is the main camera object itself, not the rig.
            bc.sky = camGo;
            for (int i = 0; i < 6; i++)
            {
                Child(backgrounds, "Background" + i, ui: false).AddComponent<SpriteRenderer>();
                // Hue moves around the colour wheel in sixths: world 3 gives hue 0.5, a pale sky
                // at saturation 0.3 and brightness 0.9, and the same hue darker and stronger (0.8,
                // 0.5) for text.
                bc.skycolors.Add(Color.HSVToRGB(i / 6f, 0.3f, 0.9f));
                bc.textcolors.Add(Color.HSVToRGB(i / 6f, 0.8f, 0.5f));
            }

            // The rocket that leaves a world when its first run starts.
            GameObject astro = Root("Astro");
            // The rocket waits 2 units above the world's centre, under the character's column.
            astro.transform.position = new Vector3(0, 2, 0);
            astro.AddComponent<AudioSource>().clip = Clip("rocket");
            astro.AddComponent<AudioManager>().clips.Add(Clip("rocket"));
            AstroUFO ufo = astro.AddComponent<AstroUFO>();
            ufo.ship = Child(astro, "Ship", ui: false);
            ufo.ship.AddComponent<SpriteRenderer>();
            // Particles returns the ParticleSystem, and AstroUFO wants the GameObject, so
            // .gameObject is taken.
            ufo.particleSys = Particles(astro, "EngineFire").gameObject;
            ufo.smokePart = Particles(astro, "Smoke").gameObject;
            astroManager.ship = ufo.ship;
            astroManager.astro = astro;
            // The closed colour is the same grey as the planet's lock colour.
            astroManager.closeColor = wmc.lockColor;
            for (int i = 0; i < 6; i++)
            {
                // The rocket sprites are named "0" to "5", one for each world index.
                astroManager.rocketMats.Add(Spr(i.ToString()));
            }

            GameObject flag = Root("HighScoreFlag");
            flag.AddComponent<SpriteRenderer>();
            flag.AddComponent<HighScoreFlag>();
            flag.AddComponent<FlagColor>();
            GameObject completeText = Root("CompleteLevelText");
            completeText.AddComponent<TextMesh>();
            // The text starts at zero scale, so it stays invisible until something scales it up.
            completeText.transform.localScale = Vector3.zero;
            GameObject marker = Root("PlayerMarker");
            // The marker follows the body, not the Character parent, because the body is the part
            // that moves.
            marker.AddComponent<UIObjectFollower>().objToFollow = f.body;

            // The jackpot: its own camera and crate, shown after a rewarded video.
            GameObject jackGo = Root("JackPotCamera");
            // The jackpot has a second Camera, separate from the main one; GameController later
            // gets it as gc.jackPotCam.
            Camera jackCam = jackGo.AddComponent<Camera>();
            JackPotManager jack = jackGo.AddComponent<JackPotManager>();
            GameObject jackUi = Child(jackGo, "JackPotCanvas");
            jack.crateCase = Panel(jackUi, "CrateCase");
            jack.crateDoor = Panel(jack.crateCase, "CrateDoor");
            jack.testYourLuckText = Loc(jackUi, "TestYourLuckText", "jackpot").gameObject;
            jack.lifePanel = Panel(jackUi, "JackPotLife");
            jack.lifeCountText = Label(jack.lifePanel, "JackPotLifeText");
            jack.starPanel = Panel(jackUi, "JackPotStar");
            jack.starCountText = Label(jack.starPanel, "JackPotStarText");
            jack.keyPanel = Panel(jackUi, "JackPotKey");
            jack.keyText = Label(jack.keyPanel, "JackPotKeyText");
            // Methods can be bound as listeners before their object is active; nothing runs until
            // a click.
            jack.chanceButton = Btn(jackUi, "ChanceButton", jack.OnPressJackPotButton, "jackpot");
            jack.backToWorldButton = Btn(jackUi, "BackToWorldButton", jack.BackToWorld, "back");
            jack.lifeParticle = Particles(jackGo, "LifeParticle");
            jack.starParticle = Particles(jackGo, "StarParticle");
            jack.keyParticle = Particles(jackGo, "KeyParticle");

            // Prefabs: kept under a holder that is never activated.
            GameObject prefabs = Root("Prefabs");

            // ---- The canvas.
            GameObject canvas = Root("Canvas", true);
            GameObject gameName = Child(canvas, "GameName");
            // Eight name letters at zero scale, the same shape as the logo's title letters.
            gameName.AddComponent<GameNameScript>().gos = Letters(gameName, "NameLetter", 8);
            GameObject titleArt = Panel(gameName, "TitleArt");
            ChangeSpriteByLanguage byLanguage = titleArt.AddComponent<ChangeSpriteByLanguage>();
            // One title sprite per language; the names only match the placeholder assets made by
            // Spr.
            byLanguage.english = Spr("title_en");
            byLanguage.chSimple = Spr("title_zh-CHS");
            byLanguage.chTrad = Spr("title_zh-CHT");

            GameObject starPanel = Panel(canvas, "StarPanel");
            gc.startText = Label(starPanel, "StarText");
            GameObject keyPanel = Panel(canvas, "KeyPanel");
            gc.keyText = Label(keyPanel, "KeyText");
            GameObject lifePanel = Panel(canvas, "LifePanel");
            Loc(lifePanel, "LivesLabel", "lives");
            // mainLife is an empty container; lifeObj is the template for each life, kept under
            // the inactive holder.
            life.mainLife = Child(lifePanel, "Lives");
            gc.nextLifeText = Label(lifePanel, "NextLifeText");
            life.lifeObj = Panel(prefabs, "Life");
            life.activeColor = Color.white;
            life.deactiveColor = new Color(0.4f, 0.4f, 0.4f);

            cw.worldPanel = Child(canvas, "WorldPanel");
            cw.scorePanel = Child(cw.worldPanel, "ScorePanel");
            cw.scoreText = Label(cw.scorePanel, "ScoreText");
            cw.maxScoreText = Label(cw.scorePanel, "MaxScoreText");
            cw.levelStarsText = Label(cw.scorePanel, "LevelStarsText");
            // The lock and under-construction panels start inactive, and the score panel starts
            // active.
            cw.lockPanel = Child(cw.worldPanel, "LockPanel", false);
            cw.lockText = Label(cw.lockPanel, "LockText");
            cw.underConstructionPanel = Child(cw.worldPanel, "UnderConstructionPanel", false);
            Loc(cw.underConstructionPanel, "UnderConstructionText", "underConstruction");

            // The menu buttons.
            GameObject buttons = Child(canvas, "ButtonsPanel");
            gc.startButton = Btn(buttons, "StartButton", gc.OnRestart, "play");
            // The three rewarded-ad calls pass 0 here, 1 from the KeySmith claim button and 2 from
            // the jackpot button; all three go through ads.
            gc.videoButton = Btn(buttons, "VideoButton", () => ads.ShowRewardedAd(0));
            // Btn got no key here, so the video button has no label of its own; instead it carries
            // two localized texts and an "X" label as children.
            Loc(gc.videoButton.gameObject, "VideoReady", "lives");
            Loc(gc.videoButton.gameObject, "VideoNotReady", "watchLater");
            Label(gc.videoButton.gameObject, "NoInternet", "X");
            gc.jackPotButton = Btn(buttons, "JackPotButton", () => ads.ShowRewardedAd(2), "jackpot");
            gc.settingButton = Btn(buttons, "SettingsButton", gc.SettingToggle, "settings");
            gc.musicButton = Btn(buttons, "MusicButton", gc.MusicToggle, "music");
            gc.sfxButton = Btn(buttons, "SfxButton", gc.SFXToggle, "sound");
            // The music and sfx buttons sit 120 and 240 units below their anchor; the other
            // buttons keep the default position.
            gc.musicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -120);
            gc.sfxButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -240);
            Button storeButton = Btn(buttons, "StoreButton", storeHandler.ShowStore, "store");
            // The notification badge sits under the store button and starts hidden.
            gc.newNotification = Panel(storeButton.gameObject, "NewNotification", false);
            gc.newNotification.AddComponent<FriendZoneNewNotification>();
            Panel(gc.newNotification, "NewArrow").AddComponent<newNotifMovement>().time = 0.5f;
            Button noAdsButton = Btn(buttons, "NoAdsButton", purchase.ShowPurchase, "noAd");
            credits.creditsButton = Btn(buttons, "CreditsButton", credits.ShowCredits, "credits");
            Button likeButton = Btn(buttons, "LikeButton", gc.LikeButtonClicked, "like");
            Button shareButton = Btn(buttons, "ShareButton", share.StartCapture, "share");
            Button keySmithButton = Btn(buttons, "KeySmithButton", keySmith.ShowKeyStore, "keySmith");
            Button achievementsButton = Btn(buttons, "AchievementsButton", achievements.ShowAchievement);
            // The nine buttons in this list exclude start, video, music and sfx; allButtons then
            // holds 11: start, video and these nine.
            gc.defaultButtons.AddRange(new[] { gc.jackPotButton, gc.settingButton, storeButton, noAdsButton, credits.creditsButton,
                likeButton, shareButton, keySmithButton, achievementsButton });
            gc.allButtons.Add(gc.startButton);
            gc.allButtons.Add(gc.videoButton);
            gc.allButtons.AddRange(gc.defaultButtons);

            // The pause button starts at zero scale and not interactable, so it cannot be pressed
            // from the menu.
            gc.pauseBtn = Btn(canvas, "PauseButton", () => gc.InGamePause(true)).gameObject;
            gc.pauseBtn.transform.localScale = Vector3.zero;
            gc.pauseBtn.GetComponent<Button>().interactable = false;
            gc.pausePanel = Panel(canvas, "PausePanel", false);
            Loc(gc.pausePanel, "PauseTitle", "pause");
            Btn(gc.pausePanel, "ResumeButton", () => gc.InGamePause(false), "resume");

            // The slide panel starts inactive and holds three arrow images at zero scale.
            gc.slidePanel = Child(canvas, "SlidePanel", false);
            SlideToNextWorld slide = gc.slidePanel.AddComponent<SlideToNextWorld>();
            slide.gos = Letters(gc.slidePanel, "SlideArrow", 3);

            // The side panel of world buttons; one button per world is made from the SideWorld prefab.
            GameObject side = Child(canvas, "WorldsSidePanel");
            WorldsSidePanelScript wsp = side.AddComponent<WorldsSidePanelScript>();
            wsp.gosHolderPanel = Child(side, "WorldsHolder");
            wsp.bgSlide = Panel(side, "BgSlide");
            wsp.panelBtn = Btn(side, "SidePanelButton", wsp.SetPanelPos);
            wsp.btnGraphic = Panel(wsp.panelBtn.gameObject, "Arrow");
            wsp.notiPoint = Panel(side, "NotiPoint", false);
            Panel(wsp.notiPoint, "NotiImage");
            // The panel slides 160 units right to open and 160 units left during play; closed is
            // the origin.
            wsp.openPos = new Vector2(160, 0);
            wsp.closePos = Vector2.zero;
            wsp.playPos = new Vector2(-160, 0);
            for (int i = 0; i < 6; i++)
            {
                wsp.worldsSprite.Add(Spr("worldIcon" + i));
            }
            // raw is the template and sits under the never-activated holder; its Button is added
            // straight to raw, so the whole tile is the clickable area.
            GameObject raw = Panel(prefabs, "SideWorld");
            SideWorldGoScript sideWorld = raw.AddComponent<SideWorldGoScript>();
            sideWorld.wButton = raw.AddComponent<Button>();
            // The listener is bound to this template's own SideWorldGoScript.
            sideWorld.wButton.onClick.AddListener(sideWorld.GoToWorld);
            sideWorld.wText = Label(raw, "WorldStars");
            sideWorld.wLock = Panel(raw, "Lock");
            sideWorld.wUC = Panel(raw, "UnderConstruction");
            sideWorld.wNew = Label(raw, "WorldName");
            sideWorld.wNew.gameObject.AddComponent<NotificationClass>();
            sideWorld.wNew.gameObject.AddComponent<Outline>();
            sideWorld.lockColor = wmc.lockColor;
            wsp.rawObject = raw;

            // The character store; one copy of each friend prefab is made under the list when it first opens.
            GameObject storePanel = Panel(canvas, "StorePanel", false);
            storeHandler.storePanel = storePanel;
            storeHandler.storeHolder = Child(storePanel, "StoreHolder");
            Loc(storeHandler.storeHolder, "StoreTitle", "characters");
            storeHandler.lcd = Child(storeHandler.storeHolder, "CharacterList");
            store.characterMainShow = Panel(storeHandler.storeHolder, "CharacterShow").GetComponent<Image>();
            store.CharacterMainText = Label(storeHandler.storeHolder, "CharacterName");
            store.buyButton = Btn(storeHandler.storeHolder, "BuyButton", store.BuyCharacter, "buy");
            store.keySprite = Panel(store.buyButton.gameObject, "KeyIcon");
            store.valueText = Label(store.buyButton.gameObject, "PriceText");
            store.shareAndRateText = Label(store.buyButton.gameObject, "UnlockText");
            store.equalizer = Letters(storeHandler.storeHolder, "EqualizerBar", 4);
            // Both fields point at the same List object, so a change made through one is seen
            // through the other.
            storeHandler.equalizer = store.equalizer;
            Btn(storeHandler.storeHolder, "StoreCloseButton", storeHandler.CloseStore, "back");
            // The store changes the same sprite and particle system the field uses for the
            // character.
            custom.characterSprite = f.characterSprite;
            custom.charParticle = f.playerParticle.GetComponent<ParticleSystem>();
            // Every value of FriendNameEnum.Friends gets one store entry, in the enum's order.
            foreach (FriendNameEnum.Friends name in System.Enum.GetValues(typeof(FriendNameEnum.Friends)))
            {
                custom.characters.Add(Friend(prefabs, name));
            }

            // The no-ads purchase.
            purchase.purchasePanel = Panel(canvas, "PurchasePanel");
            purchase.purchaseHolder = Child(purchase.purchasePanel, "PurchaseHolder");
            purchase.panelWithAd = Child(purchase.purchaseHolder, "PanelWithAd");
            Loc(purchase.panelWithAd, "NoAdText", "noAd");
            purchase.buyButton = Btn(purchase.panelWithAd, "PurchaseBuyButton", purchaser.BuyNoAds, "buy");
            purchase.restore1_Button = Btn(purchase.panelWithAd, "RestoreButton1", purchaser.RestorePurchases, "restore");
            // Only the with-ad panel starts shown; the no-ad panel starts inactive.
            purchase.panelnoAd = Child(purchase.purchaseHolder, "PanelNoAd", false);
            Label(purchase.panelnoAd, "NoAdDoneText", "OK");
            purchase.restore2_Button = Btn(purchase.panelnoAd, "RestoreButton2", purchaser.RestorePurchases, "restore");
            Btn(purchase.purchaseHolder, "PurchaseCloseButton", purchase.ClosePurchase, "back");

            credits.creditsPanel = Panel(canvas, "CreditsPanel");
            credits.creditHolder = Child(credits.creditsPanel, "CreditsHolder");
            Loc(credits.creditHolder, "CreditsTitle", "credits");
            // These three link buttons have no label.
            Btn(credits.creditHolder, "WebsiteButton", credits.OpenWebSite);
            Btn(credits.creditHolder, "FacebookButton", credits.OpenFacebookSite);
            Btn(credits.creditHolder, "InstagramButton", credits.OpenInstagramSite);
            Btn(credits.creditHolder, "CreditsCloseButton", credits.CloseCredits, "back");

            rate.rateUsPanel = Panel(canvas, "RateUsPanel");
            rate.rateUsHolder = Child(rate.rateUsPanel, "RateUsHolder");
            Loc(rate.rateUsHolder, "RateUsText", "rateUs");
            Btn(rate.rateUsHolder, "RateButton", gc.RateButtonClicked, "rate");
            Btn(rate.rateUsHolder, "RateCloseButton", rate.CloseRatePopUp, "back");

            quit.quitPanel = Panel(canvas, "QuitPanel");
            quit.quitHolder = Child(quit.quitPanel, "QuitHolder");
            Loc(quit.quitHolder, "QuitText", "quitQuestion");
            Btn(quit.quitHolder, "QuitYesButton", quit.QuitTheGame, "yes");
            Btn(quit.quitHolder, "QuitNoButton", quit.CloseQuit, "no");

            watchLater.watchPanel = Panel(canvas, "WatchLaterPanel");
            watchLater.watchHolder = Child(watchLater.watchPanel, "WatchLaterHolder");
            Loc(watchLater.watchHolder, "WatchLaterText", "watchLater");
            Btn(watchLater.watchHolder, "WatchLaterCloseButton", watchLater.CloseWatchLater, "back");

            daily.claimRewardPanel = Panel(canvas, "DailyRewardPanel", false);
            daily.claimHolder = Child(daily.claimRewardPanel, "DailyRewardHolder");
            Loc(daily.claimHolder, "DailyRewardTitle", "dailyReward");
            daily.mainPanel = Child(daily.claimHolder, "DailyRewardMain");
            daily.menuText = Label(daily.mainPanel, "DailyRewardText");
            daily.keyImage = Panel(daily.mainPanel, "DailyKey");
            // The daily reward and the KeySmith both get the shared key counter panel as
            // chanceButton, not a button of their own.
            daily.chanceButton = keyPanel;
            daily.claimButton = Btn(daily.claimHolder, "DailyClaimButton", daily.OnClaimReward, "claim");
            // Both the claim and the back buttons call OnClaimReward.
            daily.backButton = Btn(daily.claimHolder, "DailyBackButton", daily.OnClaimReward, "back");

            keySmith.claimRewardPanel = Panel(canvas, "KeySmithPanel", false);
            keySmith.claimHolder = Child(keySmith.claimRewardPanel, "KeySmithHolder");
            Loc(keySmith.claimHolder, "KeySmithTitle", "keySmith");
            keySmith.mainPanel = Child(keySmith.claimHolder, "KeySmithMain");
            keySmith.menuText = Label(keySmith.mainPanel, "KeySmithText");
            keySmith.keyImage = Panel(keySmith.mainPanel, "KeySmithKey");
            keySmith.chanceButton = keyPanel;
            keySmith.claimButton = Btn(keySmith.claimHolder, "KeySmithClaimButton", () => ads.ShowRewardedAd(1), "claim");
            keySmith.backButton = Btn(keySmith.claimHolder, "KeySmithBackButton", keySmith.ClosePanel, "back");

            // Sharing gets the menu panels built above, including the world panel from
            // ChangeWorld.
            share.worldsPanel = cw.worldPanel;
            share.buttonsPanel = buttons;
            share.starPanel = starPanel;
            share.keyPanel = keyPanel;
            share.lifePanel = lifePanel;
            share.sharePanel = Panel(canvas, "SharePanel", false);
            Loc(share.sharePanel, "ShareText", "beatMyScore");

            achievements.notifPop = Panel(canvas, "AchievementPop", false);
            achievements.notifText = Label(achievements.notifPop, "AchievementText");

            GameObject spec = Panel(canvas, "Spec");
            SpecScript specScript = spec.AddComponent<SpecScript>();
            specScript.left = 10;
            specScript.right = 10;
            specScript.scaleSize = 100;

            // The fade panel is fully black at build time; gc.startColor and gc.endColor below are
            // black and clear.
            gc.fadeInPanel = Panel(canvas, "FadeInPanel");
            gc.fadeInPanel.GetComponent<Image>().color = Color.black;

            // ---- The game controller's own references.
            gc.gameover = true;
            gc.mainCam = cam;
            gc.jackPotCam = jackCam;
            gc.character = f.character;
            gc.explodeParticle = f.explodeParticle;
            gc.bloodParticle = f.bloodParticle;
            gc.jumpParticle = f.jumpParticle;
            gc.fireWorkParticle = f.fireWorkParticle;
            gc.starParticle = f.starParticle;
            gc.playerParticle = f.playerParticle;
            gc.completeLevelText = completeText;
            gc.astro = astro;
            gc.highScoreFlag = flag;
            gc.gameName = gameName;
            gc.startColor = Color.black;
            gc.endColor = Color.clear;
            // Where the level-complete sequence ends: 4 units above the world's centre.
            gc.onCompletePosition = new Vector3(0, 4, 0);
            gc.mainMusicGO = music;
            gc.musicOnSprite = Spr("musicOn");
            gc.musicOffSprite = Spr("musicOff");
            gc.sfxOnSprite = Spr("sfxOn");
            gc.sfxOffSprite = Spr("sfxOff");
            // The rig follows the body, set now, before the rig goes active.
            follower.player = f.body;

            // ---- Activation: the camera first (Camera.main), the level data and worlds before the save is loaded,
            // then the services, the managers (GameController first), the world and the rest.
            foreach (GameObject go in new[] { rig, f.levelDesign, worldsGo, masterGo, adsGo, analyticsGo, promoGo, managers,
                music, sounds })
            {
                // In the first loop the rig comes first, levelDesign and InitializeWorlds come
                // before GameMaster, and the services come before managers, music and sounds.
                go.SetActive(true);
            }
            // This turns on f.root with the world, planet, ground, sensors and particles;
            // Character and Explode stay inactive because each was switched off on its own.
            f.Activate();
            // The canvas goes last, once every manager it refers to is awake.
            foreach (GameObject go in new[] { backgrounds, astro, completeText, marker, jackGo, canvas })
            {
                go.SetActive(true);
            }
        }

        // A store character: its portrait, name, pointer, lock and tick; bobo is owned, four are unlocked another way.
        static GameObject Friend(GameObject parent, FriendNameEnum.Friends name)
        {
            // Each friend is built under the inactive prefabs holder; the store makes its copies
            // from these.
            GameObject go = Panel(parent, "Friend_" + name);
            FriendsClass fc = go.AddComponent<FriendsClass>();
            // The click goes to this friend's own FriendsClass.CharSelect.
            go.AddComponent<Button>().onClick.AddListener(fc.CharSelect);
            fc.friendName = name;
            fc.friendSprite = Spr("friend_" + name);
            fc.spriteToShow = Panel(go, "Portrait").GetComponent<Image>();
            fc.name = Label(go, "FriendName");
            fc.bgPointer = Panel(go, "Pointer", false);
            fc.lockSprite = Panel(go, "Lock");
            fc.selectedTick = Panel(go, "Tick", false);
            // The enum value sets the colour: for example n = 7 gives hue 0.5, strong (0.8, 0.9)
            // for primary and soft (0.4, 0.6) for secondary.
            int n = (int)name;
            fc.primaryColor = Color.HSVToRGB(n / 14f, 0.8f, 0.9f);
            fc.secondaryColor = Color.HSVToRGB(n / 14f, 0.4f, 0.6f);
            // Only one flag can be true for a given name: knox is shared, maxx is rated, nana and
            // tisa are purchased.
            fc.shared = name == FriendNameEnum.Friends.knox;
            fc.rated = name == FriendNameEnum.Friends.maxx;
            fc.purchased = name == FriendNameEnum.Friends.nana || name == FriendNameEnum.Friends.tisa;
            // zyzo 3, lulu 5 ... pigy 20: never more than maxCollectedKey.
            fc.friendValue = n >= 1 && n <= 9 ? System.Math.Min(20, 1 + 2 * n) : 0;
            return go;
        }

        // ---- Helpers: every object is built inactive (a root) or under an inactive root.
        static GameObject Root(string name, bool ui = false)
        {
            // The ui flag only decides whether the object gets a RectTransform; both kinds start
            // inactive.
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// SetParent with false keeps local position, rotation and scale as given, so a new child
        /// sits at its parent's origin; active is its own flag, and it runs only when every parent
        /// is active too.
        /// </summary>
        static GameObject Child(GameObject parent, string name, bool active = true, bool ui = true)
        {
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Every Panel is a UI child with an Image, which is what Button and the faded or filled
        /// graphics use.
        /// </summary>
        static GameObject Panel(GameObject parent, string name, bool active = true)
        {
            GameObject go = Child(parent, name, active);
            go.AddComponent<Image>();
            return go;
        }

        /// <summary>
        /// The text starts empty unless it is given; Loc leaves it empty for LocalizedText to fill.
        /// </summary>
        static Text Label(GameObject parent, string name, string text = "")
        {
            Text t = Child(parent, name).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// The key is set while the object is still dormant, so LocalizedText has it by the time it
        /// first runs.
        /// </summary>
        static Text Loc(GameObject parent, string name, string key)
        {
            Text t = Label(parent, name);
            t.gameObject.AddComponent<LocalizedText>().localizedKey = key;
            return t;
        }

        /// <summary>
        /// The label child is named after the button plus "Label", so two buttons with the same
        /// name get labels with the same name.
        /// </summary>
        static Button Btn(GameObject parent, string name, UnityAction click, string key = null)
        {
            Button b = Panel(parent, name).AddComponent<Button>();
            b.onClick.AddListener(click);
            if (key != null)
                Loc(b.gameObject, name + "Label", key);
            return b;
        }

        // Images that start at zero scale (title letters, arrows, bars).
        static List<GameObject> Letters(GameObject parent, string name, int count)
        {
            // count images named name0, name1 and so on, each at zero scale, returned in order.
            var list = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                GameObject go = Panel(parent, name + i);
                go.transform.localScale = Vector3.zero;
                list.Add(go);
            }
            return list;
        }

        static GameObject Sound(GameObject parent, string clip)
        {
            // A sound is not UI, so it gets a plain Transform.
            GameObject go = Child(parent, clip + "Sound", ui: false);
            go.AddComponent<AudioSource>().clip = Clip(clip);
            go.AddComponent<AudioManager>().clips.Add(Clip(clip));
            return go;
        }

        static ParticleSystem Particles(GameObject parent, string name)
        {
            return Child(parent, name, ui: false).AddComponent<ParticleSystem>();
        }

        /// <summary>
        /// Each call makes a new object with only a name, so two calls with the same name give two
        /// distinct objects, for example the two clips in Sound.
        /// </summary>
        static Sprite Spr(string name) { return new Sprite { name = name }; }
        static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    }
}
