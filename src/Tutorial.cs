/*
 * Runs an in-game tutorial as a static step machine keyed by level and step. Reset picks a level
 * and calls NextTutorial, which bumps the step, restores default permissions and then sets, for
 * that level and step, which player actions are allowed (can flags), which one finishes the step
 * (must flags), which hint clouds show, where the animated finger points and where the camera
 * goes. Gameplay code asks the public Can* gates, WaitForClick and MustRemoveBomb, which answer
 * from those flags and advance the step when a required action arrives. All state is static and
 * reached through _this, the instance stored in Awake.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the pointer that LateUpdate moves each frame; index 1 is never moved here, only
	/// gets its textures swapped, and NextTutorial switches it on only while interface hint 8 or 9
	/// is shown. Awake gives both the scaled inset of index 0.
	/// </summary>
	public GUITexture[] finger; 
	/// <summary>
	/// Ring drawn with each finger; its textures change together with the matching finger entry,
	/// and circle[0] takes the same layer as finger[0].
	/// </summary>
	public GUITexture[] circle;
	/// <summary>
	/// LateUpdate picks entries 1 and 3 during the press window of each animation cycle and 0 and 2
	/// otherwise, so at least four textures are needed.
	/// </summary>
	public Texture[] fingerTextures;
	public Material posMat;
	[System.NonSerialized]
	private static bool _vertical ;
	[System.NonSerialized]
	private static int _currentTutorial  = -1;
	[System.NonSerialized]
	private static int _currentLevel  = -1;
	[System.NonSerialized]
	private static float _fingerPhaseTime;
	[System.NonSerialized]
	private static Vector3[] _fingerPosition  = new Vector3[] {Vector3.zero, Vector3.zero};
	[System.NonSerialized]
	private static int _prevTutor = 0;
	[System.NonSerialized]
	private static Tutorial _this;
	[System.NonSerialized]
	private static FINGER_PHASE _fingerPhase  = FINGER_PHASE.DEFAULT;
	[System.NonSerialized]
	private static UnityScript.Lang.Array _hintShow = new UnityScript.Lang.Array(new object[] {new int[] {0, 0, 2, 1, 4, 5}, new int[] {13, 10, 6, 3, 1, 0, 0}, new int[] {1, 3, 0, 7, 10}, new int[] {4, 0, 0, 6, 2}, new int[1], new int[1], new int[1]});
	[System.NonSerialized]
	private static UnityScript.Lang.Array _interfaceHintShow = new UnityScript.Lang.Array(new object[] {new int[] {-2, -2, -2, -2, -2, -2, -2, 7, 3, 6, -2}, new int[] {-2, -2, -2, -2, -2, 0, 9, 16, -2, -2, -2}, new int[] {-2, 5, -2, -2, -2, 0, -2, 13, -2, 6, -2}, new int[] {1, 5, -2, -2, -2, -2, -2, 9, -2, 3, 7}, new int[] {-2, -2, -2, -2, -2, -2, -2, -2, -2, -2, -2}, new int[] {-2, -2, 1, -2, -2, -2, -2, -2, -2, -2, -2}, new int[] {-2, -2, -2, 1, -2, -2, -2, -2, -2, -2, -2}});
	/// <summary>
	/// Interface hint texts indexed by _currentInterfaceHintText; SetAllHintActive hands the chosen
	/// entry to the cloud with spaces turned into underscores. Step setups use indices up to 18,
	/// the last entry.
	/// </summary>
	[System.NonSerialized]
	private static string[] _interfaceText  = new string[] {
		"Синяя бомба дает" + "\n" + "средний разлет обломков.",
		"Красная бомба дает" + "\n" + "большой разлет обломков.",
		"Зеленая бомба перебивает" + "\n" + "все типы балок," + "\n" + "дает слабый разлетом обломков.",
		"Желтая бомба перебивает" + "\n" + "все типы балок," + "\n" + "стягивает обломки" + "\n" + "к месту взрыва.",
		"Нажмите сюда," + "\n" + "чтобы посмотреть подсказки.",
		"Посмотрите" + "\n" + "уровни высот.",
		"Уберите все бомбы" + "\n" + "с конструкции.",
		"Взорвите" + "\n" + "бомбы.",
		"Для отмены установки" + "\n" + "нажмите один раз вне балки" + "\n" + "или на эту кнопку.",
		"Для подтверждения установки" + "\n" + "нажмите дважды вне балки" + "\n" + "или на эту кнопку.",
		"Измените порядок" + "\n" + "взрыва бомб:" + "\n" + "установите \"1\".",
		"Измените" + "\n" + "тип бомбы.",
		"Для альтернативной" + "\n" + "установки бомбы" + "\n" + "выберите ее из ящика.",
		"Бомбы взрываются" + "\n" + "по очереди." + "\n" + "С помощью реле" + "\n" + "вы можете изменить" + "\n" + "их очередность.",
		"Воздействие динамита" + "\n" + "на балки",
		"Влияние высоты" + "\n" + "на успешность прохождения уровня",
		"Зависимость прохождения уровня" + "\n" + "от попадания в зоны",
		"Закройте" + "\n" + "подсказки.",
		"С помощью данной бомбы" + "\n" + "можно пройти любой уровень."};
	/// <summary>
	/// English counterpart that Start swaps in; its entries must keep the same order and count as
	/// the Russian table, since both are read with the same index.
	/// </summary>
	[System.NonSerialized]
	private static string[] _interfaceTextEN  = new string[] {
		"Blue bomb has" + "\n" + "medium fragment dispersion",
		"Red bomb has" + "\n" + "high fragment dispersion",
		"Green bomb can cut through" + "\n" + " beams of any type," + "\n" + "has small fragment dispersion.",
		"Yellow bomb can break " + "\n" + " beams of any type" + "\n" + "and pulls debris" + "\n" + "closer to the center of explosion",
		"Tap here" + "\n" + "for hints",
		"View" + "\n" + "the level of height",
		"Remove all bombs" + "\n" + "from construction.",
		"Detonate" + "\n" + "bombs",
		"To cancel tap once" + "\n" + "somewhere near the beam" + "\n" + "or tap this button",
		"To confirm double tap" + "\n" + "somewhere near the beam" + "\n" + "or tap this button",
		"Change the order" + "\n" + "of bomb explosion:" + "\n" + "set on \"1\"",
		"Change" + "\n" + "bomb type.",
		"Choose a bomb" + "\n" + "from the box" + "\n" + "as alternative bomb placing",
		"The bombs explode" + "\n" + "one by one." + "\n" + "Use relay to change" + "\n" + "the order of explosions",
		"What will dynamite" + "\n" + "do to the beams",
		"How will the height affect" + "\n" + "successful level completion",
		"Hitting different zones" + "\n" + "to complete level",
		"Hide" + "\n" + "hints",
		"You can demolish" + "\n" + "a whole level and get" + "\n" + "maximum bonuses with this bomb."};
	/// <summary>
	/// Per-level hint texts: the outer index is the level, the inner index the hint. Only
	/// GetHintText reads it here.
	/// </summary>
	[System.NonSerialized]
	private static UnityScript.Lang.Array _text  = new UnityScript.Lang.Array(new object[] {
		new UnityScript.Lang.Array(new object[] {
			"Деревянная балка" + "\n" + "самая легкая, перебивается" + "\n" + "бомбой любого цвета.",
			"Выберите балку" + "\n" + "для установки на ней бомбы.",
			"Укажите новую позицию на балке" + "\n" + "для перемещения бомбы.",
			"Укажите позицию бомбы," + "\n" + "на балке.",
			"Выберите балку" + "\n" + "для установки на ней бомбы.",
			"Установите бомбу" + "\n" + "в это место.",
			"Первые 8 уровней - " + "\n" + " туториальные." + "\n" + "Они расскажут об игре."}),
		new UnityScript.Lang.Array(new object[] {
			"Установите бомбу" + "\n" + "в это место.",
			"Установите бомбу" + "\n" + "в это место.",
			"Установите бомбу" + "\n" + "в это место.",
			"Выберите балку с бомбой" + "\n" + "и перетяните бомбу в сторону," + "\n" + "чтобы убрать с балки.",
			"Разрушьте конструкцию" + "\n" + "ниже зеленой высоты.",
			"Для прохождения уровня" + "\n" + "попадите обломками" + "\n" + "в любой объект" + "\n" + "во всех зеленых зонах.",
			"В объекты в красных зонах" + "\n" + "попадать обломками нельзя."}),
		new UnityScript.Lang.Array(new object[] {
			"Опустите конструкцию ниже" + "\n" + "золотой высоты" + "\n" + "для получения звезды.",
			"Установите бомбу" + "\n" + "в это место.",
			"Попадите в объект" + "\n" + "в золотой зоне" + "\n" + "для получения звезды.",
			"Установите бомбу" + "\n" + "в это место.",
			"Установите бомбу" + "\n" + "в это место."}),
		new UnityScript.Lang.Array(new object[] {
			"Выберите балку" + "\n" + "для установки на ней бомбы.",
			"Выберите балку" + "\n" + "для установки на ней бомбы.",
			"Сваи не учитываются" + "\n" + "при подсчете высоты.",
			"Переместите бомбу" + "\n" + "в это место.",
			"Переместите бомбу" + "\n" + "в это место."}),
		new UnityScript.Lang.Array(new object[] {
			"Стальная балка" + "\n" + "самая тяжелая и прочная." + "\n" + "Красная бомба ее гнет," + "\n" + "синяя не наносит повреждений.",
			"Теперь разрушьте" + "\n" + "конструкцию самостоятельно."}),
		new UnityScript.Lang.Array(new object[] {
			"Бетонная балка хрупкая," + "\n" + "может расколоться при ударе." + "\n" + "Красная бомба" + "\n" + "не наносит ей повреждений.",
			"Теперь разрушьте" + "\n" + "конструкцию самостоятельно."}),
		new UnityScript.Lang.Array(new object[] {
			"На неразрушимую балку" + "\n" + "нельзя установить бомбу.",
			"Теперь разрушьте" + "\n" + "конструкцию самостоятельно."}),
		new UnityScript.Lang.Array(new object[] {
			"Попав в объекты золотой зоны" + "\n" + "вы можете разрушить строение.",
			"Поздравляем с успешным" + "\n" + "завершением туториала." + "\n" + "ВЗРЫВАЕМ."})});
	/// <summary>
	/// English counterpart of _text, swapped in by Start; levels and hint positions must line up
	/// with the Russian table.
	/// </summary>
	[System.NonSerialized]
	private static UnityScript.Lang.Array _textEN  = new UnityScript.Lang.Array(new object[] {
		new UnityScript.Lang.Array(new object[] {
			"Wooden beam has the" + "\n" + "smallest weight and any" + "\n" + "type of bomb can break it",
			"Choose a beam" + "\n" + "to place the bomb on",
			"Indicate new position" + "\n" + "on the beam" + "\n" + "to move the bomb",
			"Indicate position on the beam" + "\n" + "to place the bomb",
			"Choose a beam" + "\n" + " to place a bomb on",
			"Place a bomb" + "\n" + "here",
			"First 8 levels are tutorial ones," + "\n" + "and they will tell you" + "\n" + "about the game."}),
		new UnityScript.Lang.Array(new object[] {
			"Place a bomb" + "\n" + "here",
			"Place a bomb" + "\n" + "here",
			"Place a bomb" + "\n" + "here",
			"Choose a beam with bomb" + "\n" + "and drag the bomb to the side" + "\n" + "to remove it from the beam",
			"Destroy construction" + "\n" + "to bring it lower" + "\n" + "than the green height mark",
			"To complete the level" + "\n" + "hit any item" + "\n" + "in each green zone" + "\n" + "with fallen debris",
			"Try not to hit the items" + "\n" + "in red zones"}),
		new UnityScript.Lang.Array(new object[] {
			"Bring the construction below" + "\n" + "golden height mark" + "\n" + "to get a star.",
			"Place a bomb" + "\n" + "here.",
			"Hit an item" + "\n" + "in golden zone" + "\n" + "to get a star.",
			"Place a bomb" + "\n" + "here.",
			"Place a bomb" + "\n" + "here."}),
		new UnityScript.Lang.Array(new object[] {
			"Choose a beam" + "\n" + "to place the bomb on.",
			" Choose a beam" + "\n" + "to place the bomb on.",
			"Piles are not considered" + "\n" + "when determining height.",
			"Move bomb" + "\n" + "here.",
			"Move bomb" + "\n" + "here."}),
		new UnityScript.Lang.Array(new object[] {
			"Steel beam is the heaviest" + "\n" + "and the most durable one." + "\n" + "A red bomb will bend it," + "\n" + "and a blue bomb will" + "\n" + "not cause any damage to it.",
			"Now demolish" + "\n" + "the construction on your own"}),
		new UnityScript.Lang.Array(new object[] {
			"Concrete beam is fragile" + "\n" + "and may break from blow." + "\n" + "A red bomb" + "\n" + " will not damage it.",
			" Now demolish" + "\n" + " the construction on your own"}),
		new UnityScript.Lang.Array(new object[] {
			"You can't place bombs" + "\n" + "on indestructible beams.",
			"Now demolish" + "\n" + "the construction on your own"}),
		new UnityScript.Lang.Array(new object[] {
			"By hitting items in golden zone," + "\n" + "you can destroy the structure",
			"Congratulations." + "\n" + "You have successfully" + "\n" + "finished the tutorial." + "\n" + "LET'S ROCK!!!"})});
	/// <summary>
	/// The can/must pairs from here on form the gate table. A can flag is what the matching Can*
	/// query answers; a must flag means that action finishes the current step and triggers
	/// NextTutorial. ResetCapability sets every can flag true and every must flag false,
	/// DisableCapability sets both false, and each step turns on what it needs.
	/// </summary>
	[System.NonSerialized]
	private static bool _canSelectBeam  = true;
	[System.NonSerialized]
	private static int _mustSelectBeamIndex  = -1;
	[System.NonSerialized]
	private static bool _canSetChangeBomb  = true;
	[System.NonSerialized]
	private static BOMB_TYPE _mustSetChangeBombType  = BOMB_TYPE.DEFAULT;
	[System.NonSerialized]
	private static bool _canSetMoveBomb  = true;
	[System.NonSerialized]
	private static bool _canCloseBoxON  = true;
	[System.NonSerialized]
	private static bool _canCloseBoxOFF  = true;
	[System.NonSerialized]
	private static bool _mustCloseBoxONOFF  = true;
	[System.NonSerialized]
	private static bool _canExplode  = true;
	[System.NonSerialized]
	private static bool _canShowHeightPlane  = true;
	[System.NonSerialized]
	private static HEIGHT_PLANE_TYPE _dontHideHeightPlaneType  = HEIGHT_PLANE_TYPE.DEFAULT;
	[System.NonSerialized]
	private static bool _canClear  = true;
	[System.NonSerialized]
	private static bool _canSetOrder  = true;
	[System.NonSerialized]
	private static int _mustSetOrderValue  = -1;
	[System.NonSerialized]
	private static bool _canHelp  = true;
	[System.NonSerialized]
	private static int _helpNumber  = -1;
	[System.NonSerialized]
	private static int _currentHintShow  = -1;
	[System.NonSerialized]
	private static int _currentInterfaceHintShow  = -1;
	[System.NonSerialized]
	private static int _currentInterfaceHintText  = -1;
	[System.NonSerialized]
	private static bool _isVisible  = true;
	[System.NonSerialized]
	private static bool _mustSelectBeam ;
	[System.NonSerialized]
	private static bool _mustSetChangeBomb ;
	[System.NonSerialized]
	private static bool _mustSetMoveBomb ;
	[System.NonSerialized]
	private static float _mustSetMoveBombPosition ;
	[System.NonSerialized]
	private static int _mustSetMoveBombRotation ;
	[System.NonSerialized]
	private static bool _mustCloseBoxON ;
	[System.NonSerialized]
	private static bool _mustCloseBoxOFF ;
	[System.NonSerialized]
	private static bool _mustExplode ;
	[System.NonSerialized]
	private static bool _mustShowHeightPlane ;
	[System.NonSerialized]
	private static bool _mustClear ;
	[System.NonSerialized]
	private static bool _mustSetOrder ;
	[System.NonSerialized]
	private static bool _mustWaitForClick ;
	[System.NonSerialized]
	private static bool _mustHelp ;
	[System.NonSerialized]
	private static bool _mustRemoveBomb ;
	[System.NonSerialized]
	private static bool _wasFingerActive ;
	[System.NonSerialized]
	private static bool _mustFlipFinger ;
	[System.NonSerialized]
	private static bool _mustFlipFingerV ;
	
	/// <summary>
	/// Scales the inspector insets to the screen and resets the static state, which outlives any
	/// instance and would otherwise carry over from an earlier one.
	/// </summary>
	public virtual void Awake()
	{
		Rect inset = finger[0].pixelInset;
		// Reference size is 960 pixels on the longer side. Example: a 1920 by 1080 screen gives
		// 1920 / 960 * 0.85 = 1.7, so a 100-pixel-wide inset becomes 170 pixels; circles scale by
		// a further 0.75, giving 1.275.
		float scale = (Mathf.Max(Screen.width, Screen.height) / 960f) * 0.85f;
		inset.x = inset.x * scale;
		inset.y = inset.y * scale;
		inset.height = inset.height * scale;
		inset.width = inset.width * scale;
		// Both fingers share the inset taken from finger[0]; finger[1]'s own inspector inset is
		// replaced.
		finger[0].pixelInset = finger[1].pixelInset = inset;
		inset = circle[0].pixelInset;
		scale *= 0.75f;
		inset.x = inset.x * scale;
		inset.y = inset.y * scale;
		inset.height = inset.height * scale;
		inset.width = inset.width * scale;
		circle[0].pixelInset = circle[1].pixelInset = inset;
		// Must be set before any static call that checks _this, or those calls do nothing.
		_this = this;
		_currentLevel = -1;
		_currentTutorial = -1;
		_fingerPosition = new Vector3[] {Vector3.zero, Vector3.zero};
		_fingerPhase = FINGER_PHASE.DEFAULT;
		_fingerPhaseTime = 0;
		_wasFingerActive = false;
	}
	
	/// <summary>
	/// Clearing the reference makes the static methods that check _this skip their work instead of
	/// touching a destroyed object.
	/// </summary>
	public virtual void OnDestroy()
	{
		_this = null;
	}
	
	/// <summary>
	/// Points both text tables at the English versions when Localization.IsRussian() is false.
	/// Because the fields are static, the swap holds for later instances too; nothing here swaps
	/// them back.
	/// </summary>
	public virtual void Start()
	{
		if (!Localization.IsRussian())
		{
			_interfaceText = _interfaceTextEN;
			_text = _textEN;
		}
	}
	
	/// <summary>
	/// Pulses the grey level of posMat between 0.5 and 1.0, leaving alpha alone. With
	/// Time.fixedTime * 10 inside the sine, one pulse takes about 2π / 10 ≈ 0.63 seconds.
	/// </summary>
	public virtual void Update()
	{
		float brightness = 0.75f + (0.25f * Mathf.Sin(Time.fixedTime * 10f));
		Color color = posMat.color;
		color.r = color.g = color.b = brightness;
		posMat.color = color;
	}
	
	/// <summary>
	/// Animates the finger after other updates: counts down the phase timer, projects the target
	/// point to the 0 to 1 viewport fractions a GUITexture transform uses, and picks pressed or
	/// released textures from where the timer sits in its cycle.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (_fingerPhase == FINGER_PHASE.DEFAULT) return;
		_fingerPhaseTime -= Time.deltaTime;
		if (!(_fingerPhaseTime > 0)) _fingerPhaseTime = 4;
		Vector3 position = _fingerPosition[RotateScreen4.isHorisontal ? 0 : 1];
		// In both tap modes the press window is the part of each 2-second cycle at or below 0.7.
		// Example: timer 3.5 gives 3.5 % 2 = 1.5, so textures 0 and 2 show; timer 2.6 gives 0.6,
		// so 1 and 3 show.
		if (_fingerPhase == FINGER_PHASE.TAP_2D)
		{
			// Screen pixels are divided by the screen size and z is zeroed so the point is a
			// viewport position.
			position = GameMenu.GetCamera().WorldToScreenPoint(position);
			position.x = position.x / Screen.width;
			position.y = position.y / Screen.height;
			position.z = 0;
			finger[0].transform.position = position;
			finger[0].texture = fingerTextures[_fingerPhaseTime % 2 <= 0.7f ? 1 : 0];
			circle[0].texture = fingerTextures[_fingerPhaseTime % 2 <= 0.7f ? 3 : 2];
		}
		else if (_fingerPhase == FINGER_PHASE.TAP_3D)
		{
			if (Camera.main)
			{
				position = Camera.main.WorldToScreenPoint(position);
				position.x = position.x / Screen.width;
				position.y = position.y / Screen.height;
				position.z = 0;
				finger[0].transform.position = position;
			}
			finger[0].texture = fingerTextures[_fingerPhaseTime % 2 <= 0.7f ? 1 : 0];
			circle[0].texture = fingerTextures[_fingerPhaseTime % 2 <= 0.7f ? 3 : 2];
		}
		else if (_fingerPhase == FINGER_PHASE.SLIDE)
		{
			position = GameMenu.GetCamera().WorldToScreenPoint(position);
			Vector3 offset = Vector3.zero;
			// Slide amplitude: 0.06 of the screen width along x, or 0.08 of the height along
			// negative y when _vertical is set.
			if (!_vertical) offset = new Vector3(0.06f, 0, 0); else offset = -new Vector3(0, 0.08f, 0);
			position.x = position.x / Screen.width;
			position.y = position.y / Screen.height;
			position.z = 0;
			// The factor runs from -1 to 1 and back over one loop, clamped so the finger rests at
			// both ends. Example: timer 4 gives -cos(2π) * 1.2 = -1.2, clamped to -1; timer 3
			// gives 0; timer 2 gives 1.2, clamped to 1. Pressed textures show while the timer is
			// at or above 2, during the move from -1 to 1.
			position += offset * Mathf.Clamp(-Mathf.Cos(_fingerPhaseTime / 2 * Mathf.PI) * 1.2f, -1, 1);
			finger[0].transform.position = position;
			finger[0].texture = fingerTextures[_fingerPhaseTime >= 2 ? 1 : 0];
			circle[0].texture = fingerTextures[_fingerPhaseTime >= 2 ? 3 : 2];
		}
		// finger[1] uses the single-tap timing for interface hint 8.
		if (_currentInterfaceHintShow == 8)
		{
			finger[1].texture = fingerTextures[_fingerPhaseTime % 2 <= 0.7f ? 1 : 0];
			circle[1].texture = fingerTextures[_fingerPhaseTime % 2 <= 0.7f ? 3 : 2];
		}
		else if (_currentInterfaceHintShow == 9)
		{
			// Interface hint 9 shows two short presses per 2-second cycle: cycle values below 0.2
			// and between 0.3 and 0.5. Example: 0.4 is pressed, 0.25 and 1.0 are not.
			float cycle = _fingerPhaseTime % 2;
			bool pressed = cycle < 0.2f || (cycle > 0.3f && cycle < 0.5f);
			finger[1].texture = fingerTextures[pressed ? 1 : 0];
			circle[1].texture = fingerTextures[pressed ? 3 : 2];
		}
	}
	
	/// <summary>
	/// Starts the 2D tap animation. The two positions are per orientation and are projected through
	/// GameMenu.GetCamera() each frame. The finger and circle go to layer 8, against layer 0 for 3D
	/// taps.
	/// </summary>
	private static void FingerPhaseTap2D(Vector3[] position)
	{
		if (!_this) return;
		_fingerPosition = position;
		_fingerPhaseTime = 4;
		_fingerPhase = FINGER_PHASE.TAP_2D;
		_this.finger[0].gameObject.SetActiveRecursively(true);
		_wasFingerActive = true;
		_this.finger[0].gameObject.layer = _this.circle[0].gameObject.layer = 8;
	}
	
	/// <summary>
	/// Passes -500, which is at or below -400 and so skips the camera move.
	/// </summary>
	private static void FingerPhaseTap3D(Vector3 position)
	{
		FingerPhaseTap3D(position, -500);
	}
	
	/// <summary>
	/// Starts the 3D tap animation at one world point for both orientations. When x is above -400
	/// the camera is also sent there, with x, 0 and 2.5 as the second MoveTo argument; level 0 step
	/// 2, for example, passes 180.
	/// </summary>
	private static void FingerPhaseTap3D(Vector3 position, float x)
	{
		if (!_this) return;
		_fingerPosition = new Vector3[] {position, position};
		_fingerPhaseTime = 4;
		_fingerPhase = FINGER_PHASE.TAP_3D;
		_this.finger[0].gameObject.SetActiveRecursively(true);
		_wasFingerActive = true;
		_this.finger[0].gameObject.layer = _this.circle[0].gameObject.layer = 0;
		if (!(x <= -400)) CameraClass.MoveTo(position, new Vector3(x, 0, 2.5f));
	}
	
	private static void FingerPhaseSlide(Vector3[] position)
	{
		if (!_this) return;
		_fingerPosition = position;
		_fingerPhaseTime = 4;
		_fingerPhase = FINGER_PHASE.SLIDE;
		_this.finger[0].gameObject.SetActiveRecursively(true);
		_wasFingerActive = true;
		_this.finger[0].gameObject.layer = _this.circle[0].gameObject.layer = 8;
	}
	
	/// <summary>
	/// Stops the animation and hides finger[0]; finger[1] is left to NextTutorial and
	/// ResetTutorial.
	/// </summary>
	private static void NoFinger()
	{
		if (!_this) return;
		_fingerPhase = FINGER_PHASE.DEFAULT;
		_this.finger[0].gameObject.SetActiveRecursively(false);
		_wasFingerActive = false;
	}
	
	/// <summary>
	/// The parameter is not read; the method reapplies the current visibility so SetAllHintActive
	/// recomputes the mirroring from RotateScreen4.isHorisontal. Nothing happens while the game is
	/// paused.
	/// </summary>
	public static void SetOrientation(bool isHorisontal)
	{
		if (_this && !GameMenu.IsPause()) HideUnhide(_isVisible);
	}
	
	/// <summary>
	/// Starts a level's script at step 0 through NextTutorial. A repeat call for the same level is
	/// ignored unless that level is still on step 0. Example: Reset(2) at level 2 step 5 changes
	/// nothing, while at step 0 it sets step 0 up again.
	/// </summary>
	public static void Reset(int levelNumber)
	{
		if ((levelNumber == _currentLevel) && (_currentTutorial != 0)) return;
		_currentTutorial = -1;
		_currentLevel = levelNumber;
		NextTutorial();
	}
	
	/// <summary>
	/// Looks up a level hint text with spaces turned into underscores, or null when either index is
	/// past the end of its table. Negative indices are not checked.
	/// </summary>
	public static string GetHintText(int levelNumber, int hintID)
	{
		return ((levelNumber < _text.length) && (hintID < (_text[levelNumber] as UnityScript.Lang.Array).length)) ? ((_text[levelNumber] as UnityScript.Lang.Array)[hintID] as string).Replace(" ", "_") : null;
	}
	
	public static BOMB_TYPE GetBombType(int index)
	{
		// Only the second slot on level 3 gets a red bomb; every other slot gets a blue one.
		return (index == 1) && (LevelGame.GetLevelNumber() == 3) ? BOMB_TYPE.DOUBLE : BOMB_TYPE.NORMAL;
	}
	
	/// <summary>
	/// Answers whether a beam may be picked and advances when the required beam is picked. A
	/// negative required index accepts every beam even if _canSelectBeam is false. Example at level
	/// 0 step 2 (required index 0): beam 0 returns true and moves to step 3; beam 1 returns false.
	/// </summary>
	public static bool CanSelectBeam(int beamIndex)
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		// The answer is computed before NextTutorial runs, so the action that finishes a step is
		// judged by that step's rules, not the next one's.
		bool result = (_canSelectBeam && beamIndex == _mustSelectBeamIndex) || _mustSelectBeamIndex < 0;
		if (_mustSelectBeam) if ((beamIndex == _mustSelectBeamIndex) || (_mustSelectBeamIndex < 0)) NextTutorial();
		return result;
	}
	
	/// <summary>
	/// While a type change is required, any other type is refused outright; the required type
	/// advances and returns the can flag read before advancing.
	/// </summary>
	public static bool CanSetChangeBomb(BOMB_TYPE type)
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		bool result = _canSetChangeBomb;
		if (_mustSetChangeBomb) if (type == _mustSetChangeBombType) NextTutorial(); else return false;
		return result;
	}
	
	/// <summary>
	/// Returns the can flag whatever the placement, but advances only for the required rotation and
	/// a position within 0.1. Example: required -0.66 and rotation 2; -0.58 differs by 0.08 and
	/// advances, -0.5 differs by 0.16 and does not.
	/// </summary>
	public static bool CanSetMoveBomb(float position, int rotation)
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		bool result = _canSetMoveBomb;
		if (_mustSetMoveBomb && (rotation == _mustSetMoveBombRotation) && !(Mathf.Abs(position - _mustSetMoveBombPosition) >= 0.1f))
		{
			// SendMessage calls any method named Start on the components of the main camera's game
			// object before the step advances; this expects Camera.main to exist.
			Camera.main.gameObject.SendMessage("Start", null);
			NextTutorial();
		}
		return result;
	}
	
	/// <summary>
	/// Gate for closing the bomb box. setBomb true pairs with the ON flags and false with the OFF
	/// flags; steps that show interface cloud 9 require ON, steps that show cloud 8 require OFF.
	/// </summary>
	public static bool CanCloseBox(bool setBomb)
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		if (_mustCloseBoxONOFF)
		{
			NextTutorial();
			return true;
		}
		bool result = _canCloseBoxOFF;
		if (setBomb)
		{
			result = _canCloseBoxON;
			if (_mustCloseBoxON) NextTutorial();
			return result;
		}
		else
		{
			if (_mustCloseBoxOFF) NextTutorial();
			return result;
		}
	}
	
	/// <summary>
	/// Common gate pattern: returns the can flag read before any advance, and advances whenever the
	/// must flag is set, with no check on the input.
	/// </summary>
	public static bool CanExplode()
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		bool result = _canExplode;
		if (_mustExplode) NextTutorial();
		return result;
	}
	
	public static bool CanShowHeightPlane()
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		bool result = _canShowHeightPlane;
		if (_mustShowHeightPlane) NextTutorial();
		return result;
	}
	
	/// <summary>
	/// Refuses only the pinned type. It does not look at CONST.DISABLE_TUTORIAL, and with the
	/// DEFAULT pin only a request for DEFAULT itself is refused.
	/// </summary>
	public static bool CanHideHeightPlane(HEIGHT_PLANE_TYPE type)
	{
		return type != _dontHideHeightPlaneType;
	}
	
	public static bool CanClear()
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		bool result = _canClear;
		if (_mustClear) NextTutorial();
		return result;
	}
	
	public static bool CanSetOrder()
	{
		return _canSetOrder;
	}
	
	/// <summary>
	/// Checks the chosen value, not _canSetOrder: any value passes unless an order is required, in
	/// which case only the required value passes and advances.
	/// </summary>
	public static bool CanSetOrder(int value)
	{
		if (_mustSetOrder) if (value == _mustSetOrderValue) NextTutorial(); else return false;
		return true;
	}
	
	/// <summary>
	/// True means the click finished the current step and was used by the tutorial, which then
	/// advances. With the tutorial disabled it returns false, the reverse of the Can* gates.
	/// </summary>
	public static bool WaitForClick()
	{
		if (CONST.DISABLE_TUTORIAL) return false;
		bool result = _mustWaitForClick;
		if (_mustWaitForClick) NextTutorial();
		return result;
	}
	
	/// <summary>
	/// A required entry of -1 lets any help entry finish the step; otherwise a different entry is
	/// refused.
	/// </summary>
	public static bool CanHelp(int helpNumber)
	{
		if (CONST.DISABLE_TUTORIAL) return true;
		bool result = _canHelp;
		if (_mustHelp) if ((_helpNumber < 0) || (helpNumber == _helpNumber)) NextTutorial(); else return false;
		return result;
	}
	
	/// <summary>
	/// Never blocks; it only advances when the current step requires a bomb removal.
	/// </summary>
	public static bool MustRemoveBomb()
	{
		if (_mustRemoveBomb) NextTutorial();
		return true;
	}
	
	/// <summary>
	/// Locks every action: all can and must flags go false. Levels 0 to 4 call it before each
	/// step's setup, which then switches on only what that step needs.
	/// </summary>
	private static void DisableCapability()
	{
		_mustRemoveBomb = false;
		_mustSelectBeamIndex = 1000;
		_mustSelectBeam = false;
		_canSelectBeam = false;
		_mustSetChangeBomb = false;
		_canSetChangeBomb = false;
		_mustSetMoveBomb = false;
		_canSetMoveBomb = false;
		_mustCloseBoxON = false;
		_canCloseBoxON = false;
		_mustCloseBoxOFF = false;
		_canCloseBoxOFF = false;
		_mustCloseBoxONOFF = false;
		_mustExplode = false;
		_canExplode = false;
		_mustShowHeightPlane = false;
		_canShowHeightPlane = false;
		_mustClear = false;
		_canClear = false;
		_canSetOrder = false;
		_mustSetOrder = false;
		_mustWaitForClick = false;
		_mustHelp = false;
		_canHelp = false;
	}
	
	/// <summary>
	/// Restores free play: every can flag true, every must flag false, any beam allowed and slides
	/// along x. Target values (type, position, rotation, order, help entry) are left as they are;
	/// they only matter while their must flag is set.
	/// </summary>
	private static void ResetCapability()
	{
		_mustRemoveBomb = false;
		_vertical = false;
		_mustSelectBeamIndex = -1;
		_mustSelectBeam = false;
		_canSelectBeam = true;
		_mustSetChangeBomb = false;
		_canSetChangeBomb = true;
		_mustSetMoveBomb = false;
		_canSetMoveBomb = true;
		_mustCloseBoxON = false;
		_canCloseBoxON = true;
		_mustCloseBoxOFF = false;
		_canCloseBoxOFF = true;
		_mustCloseBoxONOFF = false;
		_mustExplode = false;
		_canExplode = true;
		_mustShowHeightPlane = false;
		_canShowHeightPlane = true;
		_mustClear = false;
		_canClear = true;
		_mustSetOrder = false;
		_canSetOrder = true;
		_mustWaitForClick = false;
		_mustHelp = false;
		_canHelp = true;
	}
	
	/// <summary>
	/// Ends the tutorial for the current level: permissions back to free play, finger hidden, every
	/// bomb position marker hidden, hint clouds refreshed with both indices at -1, and finger[1]
	/// hidden.
	/// </summary>
	public static void ResetTutorial()
	{
		_currentHintShow = -1;
		_currentInterfaceHintShow = -1;
		_currentInterfaceHintText = -1;
		_currentTutorial = 20;
		ResetCapability();
		NoFinger();
		foreach (BombPositionClass bombPosition in BombPositionClass.allBombPositions)
		{
			bombPosition.gameObject.active = false;
		}
		SetAllHintActive();
		_this.finger[1].gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Advances one step and sets it up. Order matters: per-step state is cleared, ResetCapability
	/// and NoFinger return to free play with no finger, and only then does the level switch lock
	/// and unlock what the step needs. Afterwards the text fallback is applied, the clouds are
	/// refreshed and finger[1] is shown or hidden. A step past a level's last case, or a level
	/// without a case, ends in free play.
	/// </summary>
	private static void NextTutorial()
	{
		if (!_this) return;
		_currentTutorial++;
		_currentHintShow = -1;
		_currentInterfaceHintShow = -1;
		_currentInterfaceHintText = -1;
		_dontHideHeightPlaneType = HEIGHT_PLANE_TYPE.DEFAULT;
		_mustFlipFinger = false;
		_mustFlipFingerV = false;
		Debug.Log("next tutorial (" + _currentLevel + ":" + _currentTutorial + ")");
		ResetCapability();
		NoFinger();
		switch (_currentLevel)
		{
		// Level 0 walks through two bombs: tap a beam, move the bomb to the marked spot, press the
		// cancel cloud (step 5) or the confirm cloud (step 8), then detonate. Steps 0, 1 and 3
		// wait for a click on a hint.
		case 0:
			DisableCapability();
			switch (_currentTutorial)
			{
			case 0:
				_mustWaitForClick = true;
				_currentHintShow = 6;
				break;
			case 1:
				_mustWaitForClick = true;
				_currentHintShow = 0;
				break;
			case 2:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 0;
				FingerPhaseTap3D(LevelGame.GetHintPoint(1) + new Vector3(0, -0.05f, 0), 180);
				_currentHintShow = 1;
				break;
			case 3:
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 0;
				break;
			case 4:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 0;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = -0.66f;
				_mustSetMoveBombRotation = 2;
				// Places marker 0 using the same -0.66 as the required position, so the marker
				// shows where the bomb must go.
				Vector3 localPosition = (BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.transform.localPosition;
				localPosition.y = -0.66f;
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.transform.localPosition = localPosition;
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = true;
				_vertical = true;
				FingerPhaseSlide(new Vector3[] {new Vector3(0, -2.03f, 0.4f), Vector3.zero});
				_currentHintShow = 2;
				break;
			case 5:
				_mustCloseBoxOFF = _canCloseBoxOFF = true;
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = false;
				// The finger sits by interface cloud 8, nudged right by 0.035 in the horizontal
				// layout and down by 0.017 in the vertical one.
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(8)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(8)[1] - new Vector3(0, 0.017f, 0)});
				_currentInterfaceHintShow = 8;
				break;
			case 6:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				FingerPhaseTap3D(LevelGame.GetHintPoint(4) + new Vector3(0, -0.05f, 0), 90);
				_currentHintShow = 4;
				break;
			case 7:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = 0.06f;
				_mustSetMoveBombRotation = 3;
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = true;
				_currentHintShow = 5;
				break;
			case 8:
				_mustCloseBoxON = _canCloseBoxON = true;
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = false;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_currentInterfaceHintShow = 9;
				break;
			case 9:
				_mustExplode = _canExplode = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(7)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(7)[1] - new Vector3(0, 0.027f, 0)});
				CameraClass.MoveToStartPosition();
				_currentInterfaceHintShow = 7;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		// Level 1 keeps the height plane button usable in every step and covers the height planes,
		// removing a bomb, the clear button, and two placements with confirm before detonating.
		case 1:
			DisableCapability();
			_canShowHeightPlane = true;
			switch (_currentTutorial)
			{
			case 0:
				_mustWaitForClick = true;
				_currentHintShow = 5;
				break;
			case 1:
				_mustWaitForClick = true;
				_currentHintShow = 6;
				CameraClass.MoveTo(LevelGame.GetHintPoint(6), new Vector3(-45, 20, 2.5f));
				break;
			case 2:
				_mustShowHeightPlane = _canShowHeightPlane = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(5)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(5)[1] - new Vector3(0, 0.027f, 0)});
				_currentInterfaceHintShow = 5;
				break;
			// Pins the green plane so it cannot be hidden and turns the height plane button off
			// while the camera shows hint 4.
			case 3:
				_dontHideHeightPlaneType = HEIGHT_PLANE_TYPE.GREEN;
				_canShowHeightPlane = false;
				_currentHintShow = 4;
				CameraClass.MoveTo(LevelGame.GetHintPoint(4), new Vector3(20, 10, 3.4f));
				_mustWaitForClick = true;
				break;
			case 4:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 4;
				_currentHintShow = 3;
				FingerPhaseTap3D(LevelGame.GetHintPoint(3) + new Vector3(0, -0.05f, 0), 0);
				break;
			// Removal step: beam 4 may be picked and its bomb moved, and MustRemoveBomb advances;
			// the slide shows the drag.
			case 5:
				_canSelectBeam = true;
				_canSetMoveBomb = true;
				_mustRemoveBomb = true;
				_mustSelectBeamIndex = 4;
				_currentHintShow = 3;
				FingerPhaseSlide(new Vector3[] {new Vector3(0.025f, -2, 0.4f), Vector3.zero});
				break;
			case 6:
				_mustCloseBoxOFF = _canCloseBoxOFF = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(8)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(8)[1] - new Vector3(0, 0.017f, 0)});
				_currentInterfaceHintShow = 8;
				break;
			case 7:
				_mustClear = _canClear = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(6)[0] + new Vector3(0.024f, 0, 0), HintCloudClass.GetInterfaceHintPosition(6)[1] - new Vector3(0, 0.027f, 0)});
				CameraClass.MoveTo(new Vector3(0.3f, 1, -0.2f), new Vector3(-45, 0, 2.5f));
				_currentInterfaceHintShow = 6;
				break;
			case 8:
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = true;
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				_currentHintShow = 1;
				CameraClass.MoveTo(LevelGame.GetHintPoint(1), new Vector3(-45, 0, 2.5f));
				break;
			case 9:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 4;
				_currentHintShow = 1;
				break;
			case 10:
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = false;
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 9;
				break;
			case 11:
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = true;
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 2;
				_currentHintShow = 0;
				CameraClass.MoveTo(LevelGame.GetHintPoint(0), new Vector3(45, 0, 2.5f));
				break;
			case 12:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 2;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 4;
				_currentHintShow = 0;
				break;
			case 13:
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = false;
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 9;
				break;
			case 14:
				_mustExplode = _canExplode = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(7)[0] + new Vector3(0.022f, 0, 0), HintCloudClass.GetInterfaceHintPosition(7)[1] - new Vector3(0, 0.027f, 0)});
				_currentInterfaceHintShow = 7;
				CameraClass.MoveToStartPosition();
				_mustFlipFinger = true;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		// Level 2 repeats the place-and-confirm loop for three beams, adds the gold height plane
		// and, at step 6, a required switch to BOMB_TYPE.DOUBLE.
		case 2:
			DisableCapability();
			_canShowHeightPlane = true;
			switch (_currentTutorial)
			{
			case 0:
				_mustWaitForClick = true;
				_currentHintShow = 2;
				CameraClass.MoveTo(LevelGame.GetHintPoint(2), new Vector3(90, 20, 5));
				break;
			case 1:
				_mustShowHeightPlane = _canShowHeightPlane = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(5)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(5)[1] - new Vector3(0, 0.027f, 0)});
				CameraClass.MoveToStartPosition();
				_currentInterfaceHintShow = 5;
				break;
			case 2:
				_canShowHeightPlane = false;
				CameraClass.MoveTo(LevelGame.GetHintPoint(0), new Vector3(45, 20, 4.4f));
				_currentHintShow = 0;
				_dontHideHeightPlaneType = HEIGHT_PLANE_TYPE.GOLD;
				_mustWaitForClick = true;
				break;
			case 3:
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = true;
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 0;
				_currentHintShow = 1;
				CameraClass.MoveTo(LevelGame.GetHintPoint(1), new Vector3(0, 0, 1.9f));
				break;
			case 4:
				_currentInterfaceHintShow = 1;
				_currentInterfaceHintText = 1;
				_mustWaitForClick = true;
				break;
			case 5:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 0;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 4;
				_currentHintShow = 1;
				break;
			case 6:
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = false;
				// CanSetChangeBomb now refuses any type but BOMB_TYPE.DOUBLE; text 11 replaces the
				// cloud's own text.
				_mustSetChangeBomb = _canSetChangeBomb = true;
				_mustSetChangeBombType = BOMB_TYPE.DOUBLE;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(1)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(1)[1] - new Vector3(-0.01f, 0.027f, 0)});
				_currentInterfaceHintShow = 1;
				_currentInterfaceHintText = 11;
				break;
			case 7:
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 9;
				break;
			case 8:
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = true;
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				_currentHintShow = 3;
				CameraClass.MoveTo(LevelGame.GetHintPoint(3), new Vector3(180, 0, 2.5f));
				break;
			case 9:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 2;
				_currentHintShow = 3;
				break;
			case 10:
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = false;
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 9;
				break;
			case 11:
				(BombPositionClass.allBombPositions[2] as BombPositionClass).gameObject.active = true;
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 2;
				_currentHintShow = 4;
				CameraClass.MoveTo(LevelGame.GetHintPoint(4), new Vector3(-130, 0, 2.5f));
				break;
			case 12:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 2;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 1;
				_currentHintShow = 4;
				break;
			case 13:
				(BombPositionClass.allBombPositions[2] as BombPositionClass).gameObject.active = false;
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 9;
				break;
			case 14:
				_mustExplode = _canExplode = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(7)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(7)[1] - new Vector3(0, 0.027f, 0)});
				CameraClass.MoveToStartPosition();
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 7;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		// Level 3 covers two bombs, a type change, and a required order value of 1 set through
		// interface cloud 10.
		case 3:
			DisableCapability();
			_canShowHeightPlane = true;
			switch (_currentTutorial)
			{
			case 0:
				_mustWaitForClick = true;
				_currentHintShow = 2;
				CameraClass.MoveTo(LevelGame.GetHintPoint(2), new Vector3(135, 0, 4));
				break;
			case 1:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 0;
				FingerPhaseTap3D(LevelGame.GetHintPoint(1) + new Vector3(0, -0.5f, 0));
				_currentHintShow = 1;
				CameraClass.MoveTo(LevelGame.GetHintPoint(1), new Vector3(-90, 0, 3.4f));
				break;
			case 2:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 0;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 2;
				// If beam 0 already holds its bomb at the target rotation and within 0.1 of the
				// target position, this step is skipped by advancing at once. The return keeps the
				// outer call from running its tail after the inner call has already set up and
				// shown the next step.
				if ((BeamClass.allBeams[0] as BeamClass).bombRotation == _mustSetMoveBombRotation && !(Mathf.Abs((BeamClass.allBeams[0] as BeamClass).bombPosition - _mustSetMoveBombPosition) >= 0.1f))
				{
					NextTutorial();
					return;
				}
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = true;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				FingerPhaseTap3D(LevelGame.GetHintPoint(4) + new Vector3(0, -0.12f, -0.04f));
				_currentHintShow = 4;
				CameraClass.MoveTo(LevelGame.GetHintPoint(4), new Vector3(180, 0, 2.5f));
				break;
			case 3:
				(BombPositionClass.allBombPositions[0] as BombPositionClass).gameObject.active = false;
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_mustFlipFinger = true;
				_currentInterfaceHintShow = 9;
				break;
			case 4:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				FingerPhaseTap3D(LevelGame.GetHintPoint(0) + new Vector3(0, -0.5f, 0));
				_currentHintShow = 0;
				CameraClass.MoveTo(LevelGame.GetHintPoint(0), new Vector3(180, 0, 2.5f));
				break;
			case 5:
				_mustSetChangeBomb = _canSetChangeBomb = true;
				_mustSetChangeBombType = BOMB_TYPE.DOUBLE;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(1)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(1)[1] - new Vector3(-0.01f, 0.027f, 0)});
				_currentInterfaceHintShow = 1;
				_currentInterfaceHintText = 11;
				break;
			case 6:
				_canSelectBeam = true;
				_mustSelectBeamIndex = 1;
				_mustSetMoveBombPosition = 0;
				_mustSetMoveBombRotation = 3;
				if ((BeamClass.allBeams[1] as BeamClass).bombRotation == _mustSetMoveBombRotation && !(Mathf.Abs((BeamClass.allBeams[1] as BeamClass).bombPosition - _mustSetMoveBombPosition) >= 0.1f))
				{
					NextTutorial();
					return;
				}
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = true;
				_mustSetMoveBomb = _canSetMoveBomb = true;
				FingerPhaseTap3D(LevelGame.GetHintPoint(3) + new Vector3(0.04f, -0.12f, 0));
				CameraClass.MoveTo(LevelGame.GetHintPoint(3), new Vector3(90, 0, 2.5f));
				_currentHintShow = 3;
				break;
			case 7:
				(BombPositionClass.allBombPositions[1] as BombPositionClass).gameObject.active = false;
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 10;
				_currentInterfaceHintText = 13;
				break;
			// Step 8 has no setup and moves straight to step 9; after that returns, this outer
			// call repeats the text fallback and refresh with step 9's state.
			case 8:
				NextTutorial();
				break;
			case 9:
				_mustSetOrder = _canSetOrder = true;
				_mustSetOrderValue = 1;
				FingerPhaseSlide(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(10)[0] - new Vector3(0, 0.012f, 0), HintCloudClass.GetInterfaceHintPosition(10)[1] + new Vector3(0.012f, 0, 0)});
				_currentInterfaceHintShow = 10;
				_mustFlipFinger = true;
				_mustFlipFingerV = true;
				break;
			case 10:
				_mustCloseBoxON = _canCloseBoxON = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(9)[0] + new Vector3(0.035f, 0, 0), HintCloudClass.GetInterfaceHintPosition(9)[1] - new Vector3(0, 0.017f, 0)});
				_currentInterfaceHintShow = 9;
				break;
			case 11:
				_mustExplode = _canExplode = true;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(7)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(7)[1] - new Vector3(0, 0.027f, 0)});
				CameraClass.MoveToStartPosition();
				_currentInterfaceHintShow = 7;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		// Level 4 shows interface cloud 15 with text 18 at step 0 only when
		// PlayerProgressDemolition.IsAerobombAvailable() is true; otherwise it goes straight to
		// step 1.
		case 4:
			DisableCapability();
			switch (_currentTutorial)
			{
			case 0:
				if (!PlayerProgressDemolition.IsAerobombAvailable()) NextTutorial(); else
				{
					DisableCapability();
					_mustWaitForClick = true;
					_currentInterfaceHintShow = 15;
					_currentInterfaceHintText = 18;
				}
				break;
			case 1:
				_mustWaitForClick = true;
				_currentHintShow = 0;
				break;
			case 2:
				_mustWaitForClick = true;
				_currentHintShow = 1;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		// Levels 5 and 6 start each step from free play; step 0 locks everything for a click, step
		// 2 waits for any beam to be picked (index -1), and step 3 shows one interface cloud until
		// clicked.
		case 5:
			ResetCapability();
			switch (_currentTutorial)
			{
			case 0:
				DisableCapability();
				_mustWaitForClick = true;
				_currentHintShow = 0;
				break;
			case 1:
				_mustWaitForClick = true;
				_currentHintShow = 1;
				break;
			case 2:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = -1;
				break;
			case 3:
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 2;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		case 6:
			ResetCapability();
			switch (_currentTutorial)
			{
			case 0:
				DisableCapability();
				_mustWaitForClick = true;
				_currentHintShow = 0;
				break;
			case 1:
				_mustWaitForClick = true;
				_currentHintShow = 1;
				break;
			case 2:
				_mustSelectBeam = _canSelectBeam = true;
				_mustSelectBeamIndex = -1;
				break;
			case 3:
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 3;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		// Level 7 walks the help panel: steps 0, 2, 4 and 6 require help entries -1 (any), 2, 3
		// and 0, and steps 1, 3 and 5 wait for a click on the matching explanation.
		case 7:
			ResetCapability();
			switch (_currentTutorial)
			{
			case 0:
				DisableCapability();
				_mustHelp = _canHelp = true;
				_helpNumber = -1;
				_currentInterfaceHintShow = 4;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(4)[0] + new Vector3(0.025f, 0, 0), HintCloudClass.GetInterfaceHintPosition(4)[1] - new Vector3(0, 0.027f, 0)});
				break;
			case 1:
				DisableCapability();
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 11;
				_currentInterfaceHintText = 14;
				break;
			case 2:
				DisableCapability();
				_mustHelp = _canHelp = true;
				_helpNumber = 2;
				_currentInterfaceHintShow = 12;
				_currentInterfaceHintText = 4;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(12)[0] - new Vector3(0, 0.017f, 0), HintCloudClass.GetInterfaceHintPosition(12)[1] - new Vector3(-0.01f, 0.027f, 0)});
				break;
			case 3:
				DisableCapability();
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 12;
				_currentInterfaceHintText = 15;
				break;
			case 4:
				DisableCapability();
				_mustHelp = _canHelp = true;
				_helpNumber = 3;
				_currentInterfaceHintShow = 13;
				_currentInterfaceHintText = 4;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(13)[0] - new Vector3(0, 0.017f, 0), HintCloudClass.GetInterfaceHintPosition(13)[1] - new Vector3(-0.01f, 0.027f, 0)});
				break;
			case 5:
				DisableCapability();
				_mustWaitForClick = true;
				_currentInterfaceHintShow = 13;
				_currentInterfaceHintText = 16;
				break;
			case 6:
				DisableCapability();
				_mustHelp = _canHelp = true;
				_helpNumber = 0;
				_currentInterfaceHintShow = 14;
				_currentInterfaceHintText = 17;
				FingerPhaseTap2D(new Vector3[] {HintCloudClass.GetInterfaceHintPosition(14)[0] - new Vector3(0, 0.017f, 0), HintCloudClass.GetInterfaceHintPosition(14)[1] - new Vector3(-0.01f, 0.027f, 0)});
				break;
			case 7:
				_mustWaitForClick = true;
				_currentHintShow = 0;
				CameraClass.MoveTo(LevelGame.GetHintPoint(0), new Vector3(-45, 40, 3.5f));
				break;
			case 8:
				ResetCapability();
				CameraClass.SetTarget(null);
				CameraClass.SetTarget(null);
				_mustWaitForClick = true;
				_currentHintShow = 1;
				break;
			default:
				ResetCapability();
				break;
			}
			break;
		case 8:
			ResetCapability();
			break;
		}
		// Example: level 3 step 7 sets show 10 and text 13, so 13 stays; level 0 step 3 sets only
		// show 0, so the text becomes 0.
		if (_currentInterfaceHintText <= 0) _currentInterfaceHintText = _currentInterfaceHintShow;
		SetAllHintActive();
		_this.finger[1].gameObject.SetActiveRecursively((_currentInterfaceHintShow == 8) || (_currentInterfaceHintShow == 9));
	}
	
	/// <summary>
	/// Hides or restores all tutorial visuals without changing the step. Hiding stores whether
	/// finger[0] was active, then deactivates it and every hint cloud, skipping null entries;
	/// showing restores finger[0] from that stored state and lets SetAllHintActive choose the
	/// clouds again.
	/// </summary>
	public static void HideUnhide(bool value)
	{
		if (!_this) return;
		_isVisible = value;
		if (value)
		{
			_this.finger[0].gameObject.SetActiveRecursively(_wasFingerActive);
			SetAllHintActive();
		}
		else
		{
			_wasFingerActive = _this.finger[0].gameObject.active;
			_this.finger[0].gameObject.SetActiveRecursively(false);
			foreach (HintCloudClass hintCloud in HintCloudClass.allHintClouds)
			{
				if (hintCloud)
				{
					hintCloud.gameObject.SetActiveRecursively(false);
				}
			}
			foreach (HintCloudClass hintCloud in HintCloudClass.allInterfaceHintClouds)
			{
				if (hintCloud)
				{
					hintCloud.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Activates only the level cloud at position _currentHintShow and the interface clouds whose
	/// index equals _currentInterfaceHintShow, none at all when CONST.DISABLE_TUTORIAL is set, then
	/// sets which way finger[0] faces.
	/// </summary>
	private static void SetAllHintActive()
	{
		if (!_this) return;
		bool horizontal = RotateScreen4.isHorisontal;
		for (int i = 0; i < HintCloudClass.allHintClouds.length; i++)
		{
			bool active = i == _currentHintShow && !CONST.DISABLE_TUTORIAL;
			(HintCloudClass.allHintClouds[i] as HintCloudClass).gameObject.SetActiveRecursively(active);
		}
		foreach (HintCloudClass hintCloud in HintCloudClass.allInterfaceHintClouds)
		{
			bool visible = hintCloud.index == _currentInterfaceHintShow && !CONST.DISABLE_TUTORIAL;
			if (visible && (_currentInterfaceHintText >= 0))
			{
				// Text is written only into a cloud being shown and only when a text index is set;
				// spaces become underscores as in GetHintText.
				hintCloud.Setup(_interfaceText[_currentInterfaceHintText].Replace(" ", "_"));
			}
			hintCloud.gameObject.SetActiveRecursively(visible);
		}
		Rect inset = _this.finger[0].pixelInset;
		// The finger is mirrored horizontally when the screen is horizontal and either an
		// interface cloud is shown or no level cloud is; always for interface clouds 7 and 9; and
		// whenever _mustFlipFinger is set.
		if (((horizontal && ((_currentInterfaceHintShow >= 0) || (_currentHintShow < 0))) || ((_currentInterfaceHintShow == 9) || (_currentInterfaceHintShow == 7))) || _mustFlipFinger)
		{
			// Mirroring swaps the signs of x and width. Example: x -40, width 80 becomes x 40,
			// width -80; the other branch turns it back, so repeated calls never stack.
			inset.x = Mathf.Abs(inset.x);
			inset.width = -Mathf.Abs(inset.width);
		}
		else
		{
			inset.x = -Mathf.Abs(inset.x);
			inset.width = Mathf.Abs(inset.width);
		}
		// Same sign swap for y and height, driven only by _mustFlipFingerV.
		if (_mustFlipFingerV)
		{
			inset.y = Mathf.Abs(inset.y);
			inset.height = -Mathf.Abs(inset.height);
		}
		else
		{
			inset.y = -Mathf.Abs(inset.y);
			inset.height = Mathf.Abs(inset.height);
		}
		_this.finger[0].pixelInset = inset;
	}
}
