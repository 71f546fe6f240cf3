using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>J31: the effects that need only the engine — camera shake, effect lifetimes, clouds, FPS counter,
/// line drawing, flags facing the camera, tween up and hide.</summary>
public class EffectsTests : TestBase
{
    static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    [Fact]
    public void CameraShakeStartsAfterItsDelayAndStopShakeRestoresThePosition()
    {
        var shake = Make<CameraShake>("MainCamera");
        var origin = new Vector3(10, 20, 30);
        shake.transform.localPosition = origin;
        var info = Make<DomeInfoBS>("DomeInfo");
        Host.Step(0.02f);

        shake.StartShake();
        Assert.False(info.gameObject.active);
        Run(2.9f);
        Assert.Equal(origin, shake.transform.localPosition);
        Run(0.3f);
        var p = shake.transform.localPosition;
        Assert.NotEqual(origin, p);
        Assert.Equal(origin.y, p.y);
        Assert.InRange(p.x - origin.x, 0, shake.amplitude);
        Assert.InRange(p.z - origin.z, 0, shake.amplitude);

        shake.StopShake();
        Run(1);
        Assert.Equal(origin, shake.transform.localPosition);
    }

    [Fact]
    public void EffectAnimationEndsItsObjectAfterItsLifeUnlessPaused()
    {
        var effect = Make<EffectAnimationBS>("Effect");
        Run(0.9f);
        Assert.True(effect.gameObject);
        Run(0.2f);
        Assert.False(effect.gameObject);
        Assert.True(effect == null);

        var paused = Make<EffectAnimationBS>("Paused");
        PauseBS.Pause = true;
        Run(1.5f);
        Assert.True(paused.gameObject);
    }

    [Fact]
    public void SimpleExplosionEndsAfterFourWallClockSeconds()
    {
        var explosion = Make<SimpleExplosion>("Explosion");
        Run(10);
        Assert.True(explosion.gameObject);
        Thread.Sleep(5050);
        Host.Step(0.02f);
        Assert.False(explosion.gameObject);
    }

    [Fact]
    public void CloudGeneratorSendsCloudsThatDriftAndEndPastTheirDeathDistance()
    {
        var cloud = new GameObject("Cloud");
        cloud.SetActive(false);
        var sprite = cloud.AddComponent<UISprite>();
        sprite.atlas = cloud.AddComponent<UIAtlas>();
        foreach (var n in new[] { "cloud_1", "cluod_2", "cloud_3", "cloud_4" })
            sprite.atlas.spriteList.Add(new UIAtlas.Sprite { name = n, outer = new Rect(0, 0, 64, 32) });
        cloud.AddComponent<CloudBS>();
        Host.Prefab("Cloud", cloud);
        var gen = Make<CloudGeneratorBS>("Clouds");
        gen.cloudPref = cloud;
        gen.sendTime = 100;
        gen.maxYOffset = 5;
        gen.maxLifeDistance = 30;
        gen.transform.position = new Vector3(0, 100, 0);

        Run(0.5f);
        Assert.False(gen.gameObject.active);
        Assert.Equal(0, gen.transform.childCount);

        gen.gameObject.SetActiveRecursively(true);
        Run(0.04f);
        Assert.Equal(1, gen.transform.childCount);
        var sent = gen.transform.GetChild(0);
        Assert.InRange(sent.localPosition.y, -5, 5);
        Assert.InRange(sent.localPosition.z, 50, 100);
        Assert.Equal(new Vector3(64, 32, 1), sent.localScale);
        Assert.StartsWith("clo", sent.GetComponent<UISprite>().spriteName);

        float x = sent.localPosition.x;
        Run(0.5f);
        Assert.True(sent.localPosition.x > x + 4);
        Run(3);
        Assert.False(sent);
        Assert.Equal(0, gen.transform.childCount);
    }

    [Fact]
    public void FpsCounterShowsTheAverageRateEachHalfSecond()
    {
        Assert.Equal(-1, FPSCounter.GetFPS());
        var label = Make<UILabel>("FPS");
        label.gameObject.AddComponent<FPSCounter>();
        Run(0.3f);
        Assert.Null(label.text);
        Assert.Equal(50, FPSCounter.GetFPS(), 2);

        Run(0.3f);
        Assert.Equal("50.00", label.text);
        Run(1, 0.025f);
        Assert.Equal("40.00", label.text);
    }
}
