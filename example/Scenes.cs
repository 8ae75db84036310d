/*
 * Builds every scene of the game in code, with one builder per build index handed to
 * Engine.RegisterScene. Each builder makes one root object and adds the game's components under
 * the child names their scripts look up. It fills their serialized fields, wires button listeners,
 * and deactivates any panel that starts hidden. Helpers create bare children at a local position,
 * texts, buttons with an optional caption and listener, square box colliders, and physics bodies
 * whose Animator declares its parameters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes by build index, each under one root object, built from the game's own components with
/// the child names that the scripts look up and the button wiring that a Unity scene holds.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Build indexes run from 0 to 2 and then 11 and 12; nothing is registered for 3 to 10.
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Level);
        Engine.RegisterScene(2, End);
        Engine.RegisterScene(11, Intro);
        Engine.RegisterScene(12, Unlock);
    }

    private static void Menu()
    {
        var root = Root("Menu");
        Add(root, "LanguageManager").AddComponent<LanguageManager>();
        var handler = Add(root, "ButtonHandler").AddComponent<ButtonHandler>();
        // The two menu buttons carry captions and call ButtonHandler methods directly.
        AddButton(root, "BtnStart", "START", handler.StartGame);
        AddButton(root, "BtnSettings", "SETTINGS", handler.OptionsUIMenuShow);

        var panel = Add(root, "Settings");
        var settings = panel.AddComponent<Settings>();
        settings.toolbar = Add(panel.transform, "Toolbar");
        AddButton(settings.toolbar.transform, "BtnClose");
        // An empty caption still adds a Text. The null caption of BtnClose above adds none, and
        // that button has no listener either.
        AddButton(panel.transform, "BtnSave", "");
        foreach (var name in new[] { "Joystick", "Music", "Language" })
            AddText(panel.transform, "Label" + name);
        settings.dropdownJoystick = Add(panel.transform, "DropdownJoystick").AddComponent<Dropdown>();
        settings.dropdownMusic = Add(panel.transform, "DropdownMusic").AddComponent<Dropdown>();
        settings.dropdownLanguage = Add(panel.transform, "DropdownLanguage").AddComponent<Dropdown>();
        // ButtonHandler reaches the panel through optionsUI; the panel is hidden only after all
        // its children are built.
        handler.optionsUI = panel;
        panel.SetActive(false);
    }

    private static void Level()
    {
        var root = Root("Level");
        Add(root, "LanguageManager").AddComponent<LanguageManager>();
        var sound = Add(root, "SoundManager");
        sound.AddComponent<SoundManager>().efxSource = Add(sound.transform, "Effects").AddComponent<AudioSource>();
        // Music gets the Theme clip; SoundManager refers only to Effects.
        Add(sound.transform, "Music").AddComponent<AudioSource>().clip = new AudioClip("Theme");

        var game = Add(root, "GameController").AddComponent<GameController>();
        var hud = Add(root, "HUD").transform;
        // The HUD texts and the health bar are handed to GameController through its fields.
        game.scoreText = AddText(hud, "Score");
        game.healthBar = Add(hud, "HealthBar").AddComponent<Image>();
        game.hpText = AddText(hud, "HP");
        var handler = Add(root, "ButtonHandler").AddComponent<ButtonHandler>();
        AddButton(hud, "BtnOptions", null, handler.OptionsUIShow);
        AddButton(hud, "BtnSave", null, handler.Save);
        Add(hud, "Joystick").AddComponent<VariableJoystick>();
        // JoystickButton's Pressed flag follows the down and up commands sent to
        // Level/HUD/JoystickButton.
        Add(hud, "JoystickButton").AddComponent<JoystickButton>();

        // Attack is the parameter that Commands.Frame reads to show or hide HitEnemy.
        var player = Body(root, "Player", 0, 0, "Attack", "MoveX", "MoveY", "IsMoving", "LastPositionX", "LastPositionY");
        var controller = player.AddComponent<PlayerController>();
        controller.moveSpeed = 4;
        controller.attackTime = 0.25f;
        controller.sound = new AudioClip("Sword");
        game.playerHealth = player.AddComponent<PlayerHealthManager>();
        game.playerHealth.maxHealth = 50;
        Flashing(player);
        // HitEnemy is a 2.5 trigger square, larger than the 1-unit body, and starts inactive;
        // Commands.Frame turns it on only while Attack is set.
        var hit = Add(player.transform, "HitEnemy");
        Box(hit, 2.5f, true);
        hit.AddComponent<PlayerAttack>().damageToGive = 1;
        hit.SetActive(false);

        var potion = new Item { name = "Potion", icon = new Sprite("Potion") };
        // The potion pickup is a prefab, not placed in the scene, and the enemy named Enemy holds
        // it as its drop. The Potion Item it carries is the same object listed in levelItems
        // below, so a saved "Potion" name is found again.
        var prefab = Engine.Prefab("Potion");
        Box(prefab, 0.5f, true);
        prefab.AddComponent<ItemPickup>().item = potion;
        var dropping = Enemy(root, "Enemy", 6, 0).GetComponent<EnemyHealthManager>();
        dropping.item = prefab;
        dropping.renameItem = true;

        // Guide and GuideEnd share the point (-8, 8); EnemyGuided follows Guide's transform.
        var guide = Add(root, "Guide", -8, 8);
        guide.tag = "InProgress";
        var guideEnd = Add(root, "GuideEnd", -8, 8);
        guideEnd.tag = "Done";
        // Only GuideEnd gets a collider, a 1-unit trigger.
        Box(guideEnd, 1, true);
        Enemy(root, "EnemyGuided", -8, 4).GetComponent<EnemyController>().followObject = guide.transform;

        // The switch has a tag, an Animator and a trigger box. EnemyBlock, which has no
        // EnemyController, uses it as its target.
        var lever = Add(root, "Switch", 6, 6);
        lever.tag = "InProgress";
        lever.AddComponent<Animator>();
        Box(lever, 1, true);
        lever.AddComponent<AnimatorController>();
        var block = Body(root, "EnemyBlock", 10, 6, "MoveX", "MoveY", "IsFollowing", "IsSleeping");
        block.AddComponent<EnemyBlockController>().target = lever.transform;

        var bush = Add(root, "Bush", -4, 0);
        // The bush's box is solid, not a trigger, and DestroyObject gives it a score of 5.
        Box(bush, 1, false);
        bush.AddComponent<DestroyObject>().score = 5;
        var gate = Add(root, "Gate", 0, -6);
        gate.AddComponent<Animator>();
        // Box returns the collider so that its square can be reshaped, here to 3 by 1.
        Box(gate, 1, true).size = new Vector2(3, 1);
        gate.AddComponent<AllowArea>().enemyDestroy = 1;
        var sign = Add(root, "Sign", 0, 4);
        sign.AddComponent<Animator>();
        Box(sign, 1, true);
        sign.AddComponent<AnimatorTransition>();

        var bounds = Add(root, "Bounds");
        // A 30 by 20 trigger centred on the origin spans (-15, -10) to (15, 10). Given to
        // CameraController.SetBounds with the stub camera's size 5 and aspect 16/9, the half width
        // is about 8.89. The view centre then stays within x -6.11 to 6.11 and y -5 to 5.
        Box(bounds, 1, true).size = new Vector2(30, 20);
        bounds.AddComponent<BoundsController>();
        // CameraController keeps this z and changes only x and y.
        var camera = Add(root, "Main Camera", 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        var inventoryObject = Add(root, "Inventory");
        var inventory = inventoryObject.AddComponent<Inventory>();
        inventory.levelItems.Add(potion);
        inventory.inventoryUI = Add(inventoryObject.transform, "Panel");
        AddButton(inventory.inventoryUI.transform, "BtnClose");
        inventory.itemsParent = Add(inventory.inventoryUI.transform, "Slots").transform;
        // Four slots, each with an Icon image, go under Panel/Slots, where Inventory.Start
        // collects them.
        for (var i = 1; i <= 4; i++)
        {
            var slot = Add(inventory.itemsParent, "Slot" + i).AddComponent<InventorySlot>();
            slot.icon = Add(slot.transform, "Icon").AddComponent<Image>();
        }

        // This ads panel has the type saveGame; the Unlock scene builds another with the type
        // unlockLevel.
        var ads = AdsPanel(root, "saveGame");
        var menu = Add(root, "Options");
        var options = menu.AddComponent<Options>();
        options.optionsUI = menu;
        options.toolbarOptions = Add(menu.transform, "Toolbar");
        AddButton(options.toolbarOptions.transform, "BtnClose");
        options.buttonsOptions = Add(menu.transform, "Buttons");
        foreach (var name in new[] { "BtnQuit", "BtnInventory", "BtnRestart", "BtnSave" })
            AddButton(options.buttonsOptions.transform, name, "");
        handler.optionsUI = menu;
        // ButtonHandler and Options hold references to one and the same inventory panel and ads
        // panel.
        handler.inventoryUI = options.inventoryUI = inventory.inventoryUI;
        handler.adsUI = options.adsUI = ads.gameObject;

        var dialogue = Add(root, "Dialogue").AddComponent<DialogueManager>();
        dialogue.modal = Add(dialogue.transform, "Modal");
        dialogue.message = AddText(dialogue.modal.transform, "Message");
        dialogue.toolbar = Add(dialogue.modal.transform, "Toolbar");
        AddButton(dialogue.toolbar.transform, "BtnClose");
        dialogue.footer = Add(dialogue.modal.transform, "Footer");
        // Yes and No get empty Texts and are handed to DialogueManager; the toolbar's BtnClose has
        // no listener here.
        dialogue.btnYes = AddButton(dialogue.footer.transform, "BtnYes", "");
        dialogue.btnNo = AddButton(dialogue.footer.transform, "BtnNo", "");

        // These are hidden only now, after every field above has been set on them.
        foreach (var hidden in new[] { inventory.inventoryUI, ads.gameObject, menu, dialogue.modal })
            hidden.SetActive(false);
    }

    private static void End()
    {
        // The End scene is a single Resume panel with score, restart and time texts.
        var panel = Add(Root("End"), "Resume");
        var resume = panel.AddComponent<Resume>();
        resume.scoreText = AddText(panel.transform, "Score");
        resume.restartText = AddText(panel.transform, "Restarts");
        resume.timeText = AddText(panel.transform, "Time");
        AddButton(panel.transform, "BtnClose");
    }

    private static void Intro()
    {
        var animation = Add(Root("Intro"), "Animation");
        animation.AddComponent<Animator>();
        var transition = animation.AddComponent<AnimatorTransition>();
        AddButton(animation.transform, "BtnNext");
        // Only BtnPlay is wired, to the same AnimatorTransition on its parent; BtnNext has no
        // listener.
        AddButton(animation.transform, "BtnPlay", "PLAY", transition.FirstScene);
    }

    private static void Unlock()
    {
        var root = Root("Unlock");
        Add(root, "LanguageManager").AddComponent<LanguageManager>();
        // Unlike the one in Level, this ads panel stays active.
        var ads = AdsPanel(root, "unlockLevel");
        for (var level = 1; level <= 5; level++)
        {
            // Five slots, Level1 to Level5, go under the ads panel's Levels child. Each slot is
            // both the item Image and the AdsSlot, with a Lock image and a Text below it.
            var slot = Add(ads.itemsParent, "Level" + level);
            var adsSlot = slot.AddComponent<AdsSlot>();
            adsSlot.item = slot.AddComponent<Image>();
            adsSlot.icon = Add(slot.transform, "Lock").AddComponent<Image>();
            adsSlot.levelText = AddText(slot.transform, "Text");
        }
    }

    private static Ads AdsPanel(Transform root, string type)
    {
        var panel = Add(root, "Ads");
        var ads = panel.AddComponent<Ads>();
        ads.type = type;
        ads.adsUI = panel;
        // BtnPlayVideo gets an Image that starts with the disabled sprite.
        ads.imgPlayVideo = AddButton(panel.transform, "BtnPlayVideo").gameObject.AddComponent<Image>();
        ads.spritePlayVideo = new Sprite("PlayVideo");
        ads.spritePlayVideoDisabled = ads.imgPlayVideo.sprite = new Sprite("PlayVideoDisabled");
        // BtnSave and BtnRetry are built hidden; only BtnRetry is kept in a field.
        AddButton(panel.transform, "BtnSave", "").gameObject.SetActive(false);
        AddButton(panel.transform, "BtnClose");
        ads.btnRetryUI = AddButton(panel.transform, "BtnRetry", "").gameObject;
        ads.btnRetryUI.SetActive(false);
        AddText(panel.transform, "LabelText");
        ads.messageText = AddText(panel.transform, "Message");
        ads.loadingUI = Add(panel.transform, "Loading");
        ads.itemsParent = Add(panel.transform, "Levels").transform;
        return ads;
    }

    private static GameObject Enemy(Transform root, string name, float x, float y)
    {
        var enemy = Body(root, name, x, y, "MoveX", "MoveY", "IsMoving", "LastPositionX", "LastPositionY", "IsFollowing");
        enemy.tag = "Enemy";
        var controller = enemy.AddComponent<EnemyController>();
        controller.speed = 1;
        controller.timeBetweenMove = 2;
        controller.timeToMove = 1;
        var health = enemy.AddComponent<EnemyHealthManager>();
        health.maxHealth = 2;
        health.score = 10;
        var attack = enemy.AddComponent<EnemyAttack>();
        // Each hit deals 10, against the player's maxHealth of 50.
        attack.damageToGive = 10;
        attack.sound = new AudioClip("Hit");
        Flashing(enemy);
        return enemy;
    }

    private static GameObject Body(Transform root, string name, float x, float y, params string[] parameters)
    {
        var body = Add(root, name, x, y);
        body.AddComponent<Rigidbody2D>();
        Box(body, 1, false);
        // Each name becomes a declared Animator parameter with no value; values appear only once
        // something sets them.
        body.AddComponent<Animator>().parameters = parameters.Select(p => new AnimatorControllerParameter { name = p }).ToArray();
        return body;
    }

    /// <summary>
    /// FlashObject gets the SpriteRenderer added to the same object.
    /// </summary>
    private static void Flashing(GameObject go) => go.AddComponent<FlashObject>().sprite = go.AddComponent<SpriteRenderer>();

    private static BoxCollider2D Box(GameObject go, float size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    private static Transform Root(string name) => new GameObject(name).transform;

    private static GameObject Add(Transform parent, string name, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        // Positions are local to the parent, and all default to 0.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static Text AddText(Transform parent, string name)
    {
        return Add(parent, name).AddComponent<Text>();
    }

    /// <summary>A button, with its caption on it when one is given, wired to a call as in the scene.</summary>
    private static Button AddButton(Transform parent, string name, string caption = null, UnityAction call = null)
    {
        var go = Add(parent, name);
        var button = go.AddComponent<Button>();
        if (caption != null)
            go.AddComponent<Text>().text = caption;
        if (call != null)
            button.onClick.AddListener(call);
        return button;
    }
}
