// The two scenes the engine would load: level 0, the menu, and level 1, the game, built from the
// real classes with their fields set.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Menu()
    {
        AddCamera();
        Shown("logo");
        Shown("copyright");

        GameObject menu = Place("menu");
        menu.AddComponent<AudioSource>();
        MenuController controller = menu.AddComponent<MenuController>();
        controller.objectsAnimation = new[] { Shown("objectsAnimation0", 0, 1.2f), Shown("objectsAnimation1", 0, 1.2f) };
        controller.objectsAnimation[1].SetActive(false);
        controller.animationSpeed = 1;
        // On the 1280 × 720 screen, start is around pixel (490, 210), rate (790, 210), twitter1
        // (540, 80) and twitter2 (740, 80).
        controller.startCollider = Box(Place("start", -1.5f, -1.5f), 2, 1);
        controller.rateCollider = Box(Place("rate", 1.5f, -1.5f), 2, 1);
        controller.twitter1Collider = Box(Place("twitter1", -1, -2.8f), 1.5f, 0.5f);
        controller.twitter2Collider = Box(Place("twitter2", 1, -2.8f), 1.5f, 0.5f);

        GameObject hero = Shown("hero", 0, 0.3f);
        HeroMenu heroMenu = hero.AddComponent<HeroMenu>();
        heroMenu.sprites = Sprites("sprites", 3);
        heroMenu.animationSpeed = 8;
    }

    public static void Game()
    {
        AddCamera();
        // GameEngine comes first, so the tap that ends the tutorial also lifts the hero.
        GameEngine engine = Place("GameEngine").AddComponent<GameEngine>();
        engine.clouds = new[] { Shown("clouds0", 0, 1, 3), Shown("clouds1", 0, 1, 3) };
        engine.gameSpeed = 1;
        engine.enviroSprites = Sprites("enviroSprites", 3);

        // The box is 6.83 + 0.12 high, so the opening of a pair is the gap drawn between them.
        engine.wall = Shown("wall");
        engine.wall.tag = "Terrain";
        Box(engine.wall, 1, 6.95f);
        engine.wall.AddComponent<AudioSource>();
        engine.wall.AddComponent<Wall>();
        engine.enviro = Place("enviro");
        engine.enviro.AddComponent<SpriteRenderer>();
        engine.enviro.AddComponent<EnviroControll>();
        // Templates are copied into the scene and are not part of it.
        Host.scene.Remove(engine.wall);
        Host.scene.Remove(engine.enviro);

        // A tap climbs about 1.3, which leaves room for this box in the smallest opening.
        GameObject hero = Shown("Hero", -2, 0);
        Box(hero, 0.5f, 0.4f);
        HeroControl control = hero.AddComponent<HeroControl>();
        control.audioTap = hero.AddComponent<AudioSource>();
        control.audioDeath = hero.AddComponent<AudioSource>();
        control.sprites = Sprites("sprites", 3);

        GameObject land = Shown("Land", 0, -3.2f, 1);
        land.tag = "Terrain";
        Box(land, 40, 0.4f);
        Place("points").AddComponent<TextMesh>().text = "0";
        Place("points2").AddComponent<TextMesh>().text = "0";
        Shown("Tutorial", 0, 0.8f);
        GameObject text = Place("text", -1.2f, 0.8f, -1);
        text.AddComponent<SpriteRenderer>();
        text.AddComponent<TextControl>().sprites = Sprites("sprites", 3);

        // The panel starts above the screen; retry is around pixel (520, 240) and ad (760, 240).
        GameObject panel = Place("panel", 0, 6, -5);
        panel.AddComponent<SpriteRenderer>();
        panel.AddComponent<AudioSource>();
        GameOverControl gameOver = panel.AddComponent<GameOverControl>();
        gameOver.begin = new Sprite { name = "begin" };
        gameOver.end = new Sprite { name = "end" };
        gameOver.buttonClick = panel.AddComponent<AudioSource>();
        gameOver.black = Shown("black", 0, 0, -4);
        gameOver.retry = Place("retry", -1.2f, -1.2f, -6);
        Box(gameOver.retry, 2, 0.8f);
        gameOver.ad = Place("ad", 1.2f, -1.2f, -6);
        Box(gameOver.ad, 2, 0.8f);
        gameOver.newhighscore = Shown("newhighscore", 1.2f, 0.6f, -6);
        gameOver.medals = Sprites("medals", 5);
        gameOver.medal = Place("medal", -1.2f, 1.3f, -6);
        gameOver.medal.AddComponent<SpriteRenderer>();
        engine.pts = Place("pts", 1.5f, 1.6f, -6).AddComponent<TextMesh>();
        engine.maxpts = Place("maxpts", 1.5f, 1f, -6).AddComponent<TextMesh>();
        foreach (GameObject hidden in new[] { gameOver.black, gameOver.retry, gameOver.ad, gameOver.newhighscore })
        {
            hidden.SetActive(false);
        }
    }

    static void AddCamera()
    {
        GameObject camera = Place("camera", 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraSetup>();
    }

    static GameObject Place(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    // An object that shows a placeholder sprite of its own name.
    static GameObject Shown(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject shown = Place(name, x, y, z);
        shown.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return shown;
    }

    static BoxCollider2D Box(GameObject owner, float width, float height)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    // Placeholders are named after their field and index: medals[2] is medals2.
    static Sprite[] Sprites(string field, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = field + i }).ToArray();
}
