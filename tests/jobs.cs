/*
 * Tests drive the example's scenes through Program.line with the same click, touch, hit and wait
 * commands, then check the stub engine's state: active objects, Text contents, velocities,
 * PlayerPrefs and printed lines. The constructor clears PlayerPrefs, captures console output in a
 * StringWriter and rebuilds the scene list, so each test starts with empty prefs. The run helper
 * loads a scene, which clears and rebuilds GameObject.all, before playing its lines. The count
 * helper checks lines such as "sound coin1" that the stub's AudioSource, Animator and
 * Advertisement print.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// one class: the engine's state is static, so the tests run one at a time
public class jobs
{
    System.IO.StringWriter printed = new();

    public jobs()
    {
        PlayerPrefs.values.Clear();
        Console.SetOut(printed);
        Program.build();
    }

    static void run(int scene, params string[] lines)
    {
        SceneManager.LoadScene(scene);
        play(lines);
    }

    static void play(params string[] lines) => Array.ForEach(lines, Program.line);
    /// <summary>
    /// Finds inactive objects too and throws when no object has the name; gives null when the
    /// object lacks the component, as with the title's destroyed Text.
    /// </summary>
    static T get<T>(string name) => GameObject.all.First(g => g.name == name).GetComponent<T>();
    static bool shown(string name) => GameObject.all.Any(g => g.name == name && g.activeInHierarchy);
    static string scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Counts whole printed lines equal to the text after trimming, which also drops a trailing
    /// carriage return.
    /// </summary>
    int count(string line) => printed.ToString().Split('\n').Count(l => l.Trim() == line);

    [Theory]
    [InlineData(0, 0, false, "level 1")]
    [InlineData(0, 2, false, "level 2")]
    [InlineData(0, 9, true, "level 1")]
    [InlineData(1, 3, true, "level 1")]
    public void menu_shows_the_coins_and_play_continues(int pass_level, int level_count, bool layer, string opens)
    {
        // A fresh dictionary with three saved coins; a level_count of 0 in a row means the key is
        // left absent, so GetInt's default applies.
        PlayerPrefs.values = new() { ["coin"] = 3, ["pass_level"] = pass_level, ["level_count"] = level_count };
        if (level_count == 0)
        {
            PlayerPrefs.values.Remove("level_count");
        }
        run(0);
        Assert.Equal("3", get<Text>("coins").text);
        Assert.Equal(layer, shown("pass layer"));
        play("click play");
        Assert.Equal(opens, scene);
        Assert.Equal(0, PlayerPrefs.GetInt("pass_level"));
    }

    [Fact]
    public void the_title_goes_after_two_seconds_and_the_help_after_four()
    {
        run(2);
        Assert.Equal("Level 1", get<Text>("title").text);
        play("wait 2.1");
        Assert.Null(get<Text>("title"));
        Assert.True(shown("help"));
        play("wait 2");
        Assert.False(shown("help"));
    }

    [Fact]
    public void a_moving_touch_pushes_the_player_unless_paused()
    {
        run(2, "touch 3 4", "touch 0 0", "click show_pause", "touch 3 4");
        // Each moving touch that counts adds (6, 8); the stationary touch and the one made while
        // paused add nothing.
        Assert.Equal(new Vector2(6, 8), get<Rigidbody2D>("player").velocity);
        Assert.True(shown("pause") && shown("close"));
        play("click close_pause", "touch 3 4", "click show_pause", "click play_or_next", "touch 3 4");
        Assert.False(shown("panel"));
        // x rises from 6 to 12 after close_pause and to 18 after play_or_next, so both resume the
        // game.
        Assert.Equal(18, get<Rigidbody2D>("player").velocity.x);
    }

    [Fact]
    public void a_coin_counts_once_and_is_saved_only_when_the_level_is_passed()
    {
        run(3, "hit coin1", "hit coin1", "wait 0.4");
        Assert.Equal("1", get<Text>("coins").text);
        Assert.False(get<Renderer>("coin1").enabled);
        play("wait 0.2");
        Assert.False(shown("coin1"));
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        play("hit pass");
        Assert.True(shown("good pass") && !shown("close") && !shown("player"));
        // Both counts are whole numbers, so the product is 1 only when the coin sound played once
        // despite two hits and the control's sound played once.
        Assert.Equal(1, count("sound coin1") * count("sound control"));
        Assert.Equal(1, PlayerPrefs.GetInt("coin"));
        Assert.Equal(3, PlayerPrefs.GetInt("level_count"));
        play("click play_or_next");
        Assert.Equal("level 3", scene);
    }

    [Fact]
    public void a_touched_mob_explodes_once_a_moment_later()
    {
        // The blast is still hidden 0.28 s after the hit but shown by 0.34 s; the flash is gone
        // again by 0.46 s.
        run(2, "hit mob", "hit mob", "wait 0.28");
        Assert.False(shown("blast"));
        play("wait 0.06");
        Assert.True(shown("flash") && shown("blast"));
        play("wait 0.12");
        Assert.False(shown("flash"));
        Assert.True(shown("blast"));
        Assert.Equal(1, count("sound mob") * count("mob exp"));
    }

    [Fact]
    public void every_fifth_death_shows_an_advert_and_every_third_advert_the_video()
    {
        // Prefs persist across these loads, so the death count carries on: fifteen deaths give
        // adverts at the 5th, 10th and 15th, the third being the rewarded video.
        for (int death = 1; death <= 15; death++)
        {
            run(2, "hit mob", "wait 0.34", "hit blast");
            Assert.True(shown("death") && !shown("player"));
        }
        Assert.Equal(2, count("advert video"));
        Assert.Equal(1, count("advert rewardedVideo"));
    }

    [Fact]
    public void the_last_level_passed_goes_back_to_the_menu()
    {
        // Index 9 is level 8, the last in the build order.
        run(9, "hit pass", "click play_or_next");
        Assert.Equal(1, PlayerPrefs.GetInt("pass_level"));
        Assert.True(shown("pass layer"));
    }

    [Fact]
    public void restart_after_a_death_or_by_the_buttons_and_home()
    {
        run(3, "hit mob", "wait 0.34", "hit blast", "click play_or_next");
        Assert.True(shown("player"));
        play("hit coin1", "click reload");
        Assert.Equal("0", get<Text>("coins").text);
        play("hit coin1", "click death_status", "click play_or_next");
        Assert.Equal("0", get<Text>("coins").text);
        Assert.Equal("level 2", scene);
        play("click return_home");
        Assert.Equal("menu", scene);
    }
}
