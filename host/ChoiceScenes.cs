// The engine's part of the menu's choices: the 3D menu's character and dice screens, the themed 3D carousels,
// the uGUI shop with its outfit, dice and tower panels, and the pieces' outfits. Blank placeholders stand in for the art.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneSetup
    {
        public const int Outfits = 3;
        // In DataManagaer.currentDice order.
        static readonly string[] DiceNames = { "Regular", "Octagonal", "Triangular" };

        /// <summary>
        /// Fills the managers passed in with the menus' choice screens: the 3D menu's character and
        /// dice screens into main, the shop panels into ui2, the themed showcase under root, and
        /// the NGUI character panel and dice row into ui. It reads ui.diceSelectionPanel, so that
        /// panel must already exist, and pm.inGameCharacters should already hold the characters,
        /// since NguiCharacters makes one entry per character it finds there.
        /// </summary>
        static void BuildChoices(GameObject root, GameObject canvas, MainUIManager main, PlayerManager pm, UIManager ui, UIManager2 ui2)
        {
            main.characterSelectionScreen = CharacterScreen(canvas.transform);
            main.diceSelectionScreen = DiceScreen(canvas.transform);
            ShopPanels(canvas.transform, ui2);
            Showcase(root.transform);
            ui.characterSelectionPanel = NguiCharacters(canvas.transform, pm);
            ui.diceSelectionPanel.diceParent = Go("Dice", ui.diceSelectionPanel.transform).transform;
            // One spinning die per DiceNames entry. The inline type array is indexed by k, so it
            // must keep DiceNames order and length. For example, k = 1 gives the "Octagonal die"
            // with DiceType.Octagonal. A name added to DiceNames without a matching type here
            // would index past the array.
            for (int k = 0; k < DiceNames.Length; k++)
            {
                RandomRotation die = Add<RandomRotation>(Go(DiceNames[k] + " die", ui.diceSelectionPanel.diceParent));
                die.typeOfDice = new[] { DiceType.regularDice, DiceType.Octagonal, DiceType.TriangularDice }[k];
                die.randomTimeInterval = 2;
                Add<Rigidbody>(die.gameObject);
            }
        }

        // Placeholder outfits of a piece (or of a character shown in a menu), all off until it wears one.
        static GameObject[] PieceOutfits(Transform piece)
        {
            // The array length is Outfits, the same constant the cloth panel is given as
            // totalNumberOfClothes, so the two counts agree. The children are named from 1:
            // Outfit1, Outfit2, Outfit3.
            GameObject[] clothes = new GameObject[Outfits];
            for (int i = 0; i < Outfits; i++)
                clothes[i] = Go("Outfit" + (i + 1), piece, false);
            return clothes;
        }

        // ---------- 3D menu: the character and pet carousels, the three-slot dice carousel ----------
        static GameObject CharacterScreen(Transform canvas)
        {
            GameObject screen = Ui("CharacterSelectionScreen", canvas, null, false);
            CharacterSelectionScreen s = Add<CharacterSelectionScreen>(screen);
            // Eight characters at x = -500. The out arguments fill the screen's three points
            // directly. The loop below must use the same count, since GetChild past the last child
            // throws.
            s.charactersList = Carousel("Character", screen.transform, -500, 8, out s.topCharacterPoint, out s.selectedCharacterPoint, out s.bottomCharacterPoint);
            for (int i = 0; i < 8; i++)
                UICharacter(s.charactersList.GetChild(i).gameObject, i);
            // Four pets mirrored at x = 500, named Pet1 to Pet4. The loop count must match the
            // carousel count, as with the characters.
            s.petList = Carousel("Pet", screen.transform, 500, 4, out s.topPetPoint, out s.selectedPetPoint, out s.bottomPetPoint);
            for (int i = 0; i < 4; i++)
                Add<UIPetConfig>(s.petList.GetChild(i).gameObject).petName = "Pet" + (i + 1);
            // Arrows returns the left button at index 0 and the right one at index 1.
            s.characterButtons = Arrows("Character", screen.transform);
            s.petButtons = Arrows("Pet", screen.transform);
            return screen;
        }

        // A list of children 750 apart downwards, the first on the selected point; one slot above that point and one
        // below the last child the list wraps round.
        static Transform Carousel(string item, Transform parent, float x, int count, out Transform top, out Transform selected, out Transform bottom)
        {
            // Worked example for count 8: the children sit at y = 0, -750, up to -5250. TopPoint
            // is at +750, one slot above the first child. BottomPoint is at -6000, one step past
            // the last child at -750 × 7.
            Transform group = Go(item + "Carousel", parent).transform;
            group.localPosition = new Vector3(x, 0, 0);
            selected = Go("SelectedPoint", group).transform;
            top = Go("TopPoint", group).transform;
            top.localPosition = new Vector3(0, 750, 0);
            bottom = Go("BottomPoint", group).transform;
            // The bottom point is at -750 × count, so it moves with the number of items. For the
            // four pets it is -3000.
            bottom.localPosition = new Vector3(0, -750 * count, 0);
            Transform list = Go(item + "List", group).transform;
            for (int i = 0; i < count; i++)
                Go(item + (i + 1), list).transform.localPosition = new Vector3(0, -750 * i, 0);
            return list;
        }

        static Button[] Arrows(string item, Transform parent) => new[]
        {
            Ui(item + "LeftArrow", parent, typeof(Button)).GetComponent<Button>(),
            Ui(item + "RightArrow", parent, typeof(Button)).GetComponent<Button>(),
        };

        static GameObject DiceScreen(Transform canvas)
        {
            GameObject screen = Ui("DiceSelectionScreen", canvas, null, false);
            DiceSelectionScreen s = Add<DiceSelectionScreen>(screen);
            // The regular die in the middle, the triangular one on the left, the octagonal one on the right.
            int[] atPoint = { 2, 0, 1 };
            s.DicePoints = new Transform[atPoint.Length];
            for (int p = 0; p < atPoint.Length; p++)
            {
                s.DicePoints[p] = Go("DicePoint" + (p + 1), screen.transform).transform;
                // x = 3 × (p - 1) puts the points at -3, 0 and 3. Point 0 gets index 2
                // (Triangular) on the left, point 1 gets the Regular die in the middle, and point
                // 2 gets the Octagonal die on the right.
                s.DicePoints[p].localPosition = new Vector3(3 * (p - 1), 0, 0);
                // DieConfig gets atPoint[p], not p, so each die's diceID keeps DiceNames order
                // whichever point it stands on.
                DieConfig(Go(DiceNames[atPoint[p]] + " die", s.DicePoints[p]), atPoint[p]);
            }
            return screen;
        }

        // ---------- uGUI: the shop, its in-app and tower panels, the character panel with the outfits, the dice panel ----------
        static void ShopPanels(Transform canvas, UIManager2 ui2)
        {
            ui2.shopPanel = Add<UpgradesView>(Ui("ShopPanel", canvas, null, false));
            ui2.inAppPanel = Add<InAppView>(Ui("InAppPanel", canvas, null, false));
            ui2.towerSelectionPanel = Add<TowerSelectionView>(Ui("TowerSelectionPanel", canvas, null, false));
            // The tower panel's swipe distance is -300, the same value the cloth panel uses below;
            // the dice view uses -400.
            ui2.towerSelectionPanel.avgDistanceForParentMove = -300;

            ui2.characterSelectionPanel = Add<CharacterSelectionView>(Ui("CharacterSelectionPanel", canvas, null, false));
            // The cloth changer sits inside the character panel. Its outfit count and its outfits
            // array both come from Outfits, so they have equal length.
            CharacterClothChange cloth = Add<CharacterClothChange>(Ui("ClothChange", ui2.characterSelectionPanel.transform));
            cloth.clothParent = Go("ClothLabels", cloth.transform).transform;
            cloth.averageXPositionForMove = -300;
            cloth.totalNumberOfClothes = Outfits;
            cloth.characterClothes = PieceOutfits(cloth.transform);

            DiceSelectionView dice = Add<DiceSelectionView>(Ui("DiceSelectionView", canvas, null, false));
            ui2.diceSelectionPanel = dice;
            dice.diceLabelParent = Go("DiceLabels", dice.transform).transform;
            dice.averageXPositionForMove = -400;
            dice.totalNumberOfDices = DiceNames.Length;
            // Three slots at x = -3, 0 and 3. The modulus 3 below and totalNumberOfDices both
            // assume exactly three dice, so adding a die means extending this array too.
            dice.positions = new[] { new Vector3(-3, 0, 0), Vector3.zero, new Vector3(3, 0, 0) };
            for (int k = 0; k < DiceNames.Length; k++)
            {
                // Die k starts at position 1 - k (wrapping), so the die in the middle is the one the label row shows.
                IndividualDice die = Add<IndividualDice>(Go(DiceNames[k] + " die", dice.transform));
                // (4 - k) % 3 gives slot 1 for k = 0, slot 0 for k = 1 and slot 2 for k = 2.
                // Adding 3 keeps the left operand positive, because C#'s % keeps the sign of the
                // dividend, so 1 - k alone would give -1 for k = 2.
                die.currentDiceNumber = (4 - k) % 3;
                die.transform.localPosition = dice.positions[die.currentDiceNumber];
                Rigidbody body = Add<Rigidbody>(die.gameObject);
                // Die 0, the Regular one, starts in the middle slot, so it becomes the view's
                // current die and its Rigidbody is stored with it.
                if (k == 0)
                {
                    dice.currentDice = die.transform;
                    dice.currentDiceRigidbody = body;
                }
            }
        }

        // ---------- NGUI: the character panel, its 3D characters in their outfits and the label grids on spring panels ----------
        // The panel wakes with the scene (its list of characters is read when an online game creates its players).
        static CharacterSelection NguiCharacters(Transform canvas, PlayerManager pm)
        {
            CharacterSelection panel = Add<CharacterSelection>(Go("CharacterSelection", canvas));
            panel.characterParent = Go("Characters", panel.transform).transform;
            // One NGUI character per entry in pm.inGameCharacters. An empty list leaves the
            // Characters parent without children.
            for (int i = 0; i < pm.inGameCharacters.Count; i++)
            {
                CharacterConfig c = Add<CharacterConfig>(Go("NguiCharacter" + (i + 1), panel.characterParent));
                c.nameCharacter = "Character" + (i + 1);
                c.thisCharacter = pm.inGameCharacters[i];
                c.characterIndex = i;
                // AddRange relies on the CharacterConfig's clothes list already existing when the
                // component is added.
                c.clothes.AddRange(PieceOutfits(c.transform));
            }
            panel.characterSelectionPrefab = LabelPrefab("CharacterLabel");
            panel.clothSelectionPrefab = LabelPrefab("ClothLabel");
            panel.characterSelectionPanelParent = LabelGrid("CharacterGrid", panel.transform);
            panel.clothSelectionPanelParent = LabelGrid("ClothGrid", panel.transform);
            return panel;
        }

        static GameObject LabelPrefab(string name)
        {
            // Engine.CreatePrefab makes the object, and only a UILabel is added to it.
            GameObject p = Engine.CreatePrefab(name);
            Add<UILabel>(p);
            return p;
        }

        static Transform LabelGrid(string name, Transform parent)
        {
            // The grid is placed under a scroll object holding a SpringPanel. The grid's transform
            // is returned, so labels created under it move with the spring panel.
            GameObject scroll = Go(name + "Scroll", parent);
            Add<SpringPanel>(scroll);
            GameObject grid = Go(name, scroll.transform);
            Add<UIGrid>(grid);
            return grid.transform;
        }

        // ---------- the themed 3D menu: a camera gliding between its points, and MainScreenPanel's carousels ----------
        static void Showcase(Transform root)
        {
            Transform stage = Go("Showcase", root).transform;
            GameObject rig = Go("ShowcaseCameraRig", stage);
            UIController ui = Add<UIController>(rig);
            ShowcaseCamera orbit = Add<ShowcaseCamera>(rig);
            // The orbit camera starts disabled. Its damping, clamp angle and zoom settings wait
            // until something enables it.
            orbit.enabled = false;
            orbit.orbitDamping = 2;
            orbit.clampAngle = 80;
            orbit.zoomIntensity = 0.1f;
            orbit.viewCamera = Add<Camera>(Go("ShowcaseView", rig.transform));
            // The view camera sits 60 units back along the rig's local z, behind whatever point
            // the rig is placed on.
            orbit.viewCamera.transform.localPosition = new Vector3(0, 0, -60);
            // Each Point pitches down by its angle about the x axis. The tower point is the
            // highest and farthest back, at (0, 20, -40), tilted 20 degrees.
            ui.initialCameraPoint = Point("InitialCameraPoint", stage, new Vector3(0, 3, -10), 10);
            ui.characterSelectionPoint = Point("CharacterCameraPoint", stage, new Vector3(0, 2, -5), 5);
            ui.DiceSelectionPoint = Point("DiceCameraPoint", stage, new Vector3(10, 2, -5), 5);
            ui.towerCameraPoint = Point("TowerCameraPoint", stage, new Vector3(0, 20, -40), 20);
            // The rig copies the initial point's world position and rotation, so the menu opens
            // from that view.
            rig.transform.position = ui.initialCameraPoint.position;
            rig.transform.rotation = ui.initialCameraPoint.rotation;

            MainScreenPanel panel = Add<MainScreenPanel>(Ui("MainScreenPanel", stage));
            // Only the top panel's helper is created with shown = true; the three selection panels
            // start with false.
            ui.topMainScreenPanelAnimationHelper = Helper("TopMainScreenPanel", panel.transform, true);
            ui.characterSelectionScreenAnimationHelper = Helper("CharacterSelectionPanel", panel.transform, false);
            ui.diceSelectionAnimationHelper = Helper("DiceSelectionPanel", panel.transform, false);
            ui.stairsSelectionAnimationHelper = Helper("StairsSelectionPanel", panel.transform, false);

            panel.characterSelectionSubScreen = Ui("CharacterSelectionSubScreen", panel.transform, null, false);
            CharacterSelectionSubScreen characters = Add<CharacterSelectionSubScreen>(panel.characterSelectionSubScreen);
            // The chained assignment makes the sub-screen and the UIController refer to the same
            // list transform. The eight characters are 4 apart on x: 0, 4, up to 28.
            characters.charactersList = ui.characterListParent = Row("ShowcaseCharacter", stage, 8, new Vector3(4, 0, 0));
            for (int i = 0; i < 8; i++)
            {
                GameObject c = ui.characterListParent.GetChild(i).gameObject;
                UICharacter(c, i);
                Add<AnimationHelper>(c);
                // The swipe motion is added disabled on every showcase character.
                Add<SwipeCharacterMotion>(c).enabled = false;
            }
            // The first child is the starting choice for both the sub-screen and the controller.
            // The towers and dice below follow the same pattern.
            characters.currentSelectedCharacter = ui.currentCharacter = ui.characterListParent.GetChild(0);

            panel.diceSelectionSubScreen = Ui("DiceSelectionSubScreen", panel.transform, null, false);
            DiceSelectionSubScreen dice = Add<DiceSelectionSubScreen>(panel.diceSelectionSubScreen);
            // The dice run back along z at 0, -3 and -6. DieConfig here gets k itself, so child
            // order is DiceNames order, unlike DiceScreen.
            dice.diceList = ui.diceListParent = Row("ShowcaseDice", stage, DiceNames.Length, new Vector3(0, 0, -3));
            for (int k = 0; k < DiceNames.Length; k++)
                DieConfig(ui.diceListParent.GetChild(k).gameObject, k);
            dice.currentSelectedDice = ui.currentDice = ui.diceListParent.GetChild(0);

            panel.stairsSelctionSubScreen = Ui("StairsSelectionSubScreen", panel.transform, null, false);
            TowerSelectionSubScreen towers = Add<TowerSelectionSubScreen>(panel.stairsSelctionSubScreen);
            // Three towers spaced -336 on x: 0, -336 and -672. They get no config component.
            towers.towerList = ui.towerListParent = Row("ShowcaseTower", stage, 3, new Vector3(-336, 0, 0));
            towers.currentSelectedTower = ui.currentTower = ui.towerListParent.GetChild(0);
        }

        // A die as the 3D menus show it: its name, and its number in DataManagaer.currentDice order.
        static void DieConfig(GameObject go, int k)
        {
            DiceConfig die = Add<DiceConfig>(go);
            die.diceNAme = DiceNames[k];
            die.diceID = k;
        }

        /// <summary>
        /// With a positive pitch, Quaternion.Euler tilts the point's forward axis downward.
        /// </summary>
        static Transform Point(string name, Transform parent, Vector3 position, float pitch)
        {
            Transform t = Go(name, parent).transform;
            t.localPosition = position;
            t.localRotation = Quaternion.Euler(pitch, 0, 0);
            return t;
        }

        static AnimationHelper Helper(string name, Transform parent, bool shown)
        {
            // Ui is given an Animator type and the shown flag; the AnimationHelper is added next
            // to it on the same object.
            GameObject go = Ui(name, parent, typeof(Animator), shown);
            return Add<AnimationHelper>(go);
        }

        // A carousel's items, spaced by step from the list's origin, hidden until their view opens.
        static Transform Row(string item, Transform parent, int count, Vector3 step)
        {
            Transform list = Go(item + "List", parent).transform;
            for (int i = 0; i < count; i++)
                Go(item + (i + 1), list, false).transform.localPosition = step * i;
            return list;
        }
    }
}
