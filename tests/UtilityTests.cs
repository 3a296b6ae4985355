/*
 * Unit checks of extension helpers: enum, int array, layer mask, vector and tuple parsing,
 * zero-width trimming, rotation about a pivot, and layer bit exclusion. It also covers the shared
 * GameStringBuilder and the rules of Condition, Controller and the ProductSoFlower factory. Only
 * the last test touches DaveScene, to fill a private list through DaveScene.Set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GARMERO.GameProgress;
using GARMERO.Utility;
using UnityEngine;
using Xunit;
using static FileHelper;

public class UtilityTests
{
    [Fact]
    public void StringsParseToEnumsNumbersMasksAndVectors()
    {
        // Parsing ignores case, but numeric strings such as "99" fail and leave the out value at
        // default, unlike Enum.TryParse, which accepts numbers.
        Assert.True("applicationsave".TryParseEnum(out PathType p) && p == PathType.ApplicationSave);
        Assert.False("99".TryParseEnum(out p));
        Assert.Equal(default, p);
        Assert.True("APPLICATIONSAVE".TryToEnum(out p) && p == PathType.ApplicationSave);
        Assert.False("99".TryToEnum(out p));

        // Items are trimmed around the separator, the separator can be chosen, and an empty item
        // between two commas throws FormatException.
        Assert.Equal(new[] { 1, 2, 3 }, " 1, 2 ,3".ToIntArray());
        Assert.Equal(new[] { 4, 5 }, "4;5".ToIntArray(';'));
        Assert.Throws<FormatException>(() => "1,,2".ToIntArray());
        // Layers 8 and 9 become bits 256 + 512 = 768.
        Assert.Equal(768, (int)"8,9".ToLayerMask());

        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A fourth component is ignored, and a "Vector3" prefix before the parentheses is accepted
        // by the int version.
        Assert.True("(1.5, 2, 3, 4)".ToVector3() == new Vector3(1.5f, 2, 3));
        Assert.Equal(new Vector3Int(1, -2, 3), "Vector3(1, -2, 3)".ToVector3Int());
        // Read the same on a machine whose culture writes 1,5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Under de-DE, whose decimal separator is a comma, the dot still parses as a decimal
            // point, so the result does not depend on the current culture.
            Assert.True("(1.5, 2.25, 3)".ToVector3() == new Vector3(1.5f, 2.25f, 3));
        }
        finally
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }

    [Fact]
    public void TuplesNeedTheExactCount()
    {
        // The prefix and parentheses are stripped as for vectors, and each part is converted to
        // its tuple type.
        Assert.Equal((1, 2.5f), "Vector3(1, 2.5)".ConvertStringToTuple<int, float>());
        Assert.Equal((1, "a", true), "(1,a,true)".ConvertStringToTuple<int, string, bool>());
        Assert.Equal((1, 2, 3, 4L), "1,2,3,4".ConvertStringToTuple<int, int, int, long>());
        // Any mismatch between the number of parts and the tuple arity throws ArgumentException,
        // as do an empty string and null.
        Assert.Throws<ArgumentException>(() => "1,2,3".ConvertStringToTuple<int, int>());
        Assert.Throws<ArgumentException>(() => "1,2".ConvertStringToTuple<int, int, int>());
        Assert.Throws<ArgumentException>(() => "1,2,3".ConvertStringToTuple<int, int, int, int>());
        Assert.Throws<ArgumentException>(() => "".ConvertStringToTuple<int, int>());
        Assert.Throws<ArgumentException>(() => ((string)null).ConvertStringToTuple<int, int, int>());
    }

    [Fact]
    public void IntsConvertOnlyToDeclaredMembers()
    {
        Assert.Equal(PathType.ApplicationSave, 1.ToEnum<PathType>());
        // Values with no declared member throw instead of producing an undefined enum value.
        Assert.Throws<ArgumentException>(() => 5.ToEnum<PathType>());
        Assert.Throws<ArgumentException>(() => 3.ToEnum<SceneType>());
    }

    [Fact]
    public void TrimBannedStripsZeroWidthSpaces()
    {
        // Zero-width spaces are removed everywhere, including between a and b, and the surrounding
        // ordinary spaces are trimmed.
        Assert.Equal("ab", "\u200B a\u200Bb \u200B".TrimBanned());
    }

    [Fact]
    public void GameStringBuilderIsOneSharedBuilder()
    {
        // The builder is static and shared, so the sequence clears it first. Get returns the same
        // builder, whose content matches ToString.
        GameStringBuilder.Clear();
        GameStringBuilder.Append("hp:");
        GameStringBuilder.Append("HP");
        GameStringBuilder.Replace("HP", "10");
        Assert.Equal("hp:10", GameStringBuilder.ToString());
        Assert.Equal("hp:10", GameStringBuilder.Get().ToString());
        GameStringBuilder.Clear();
        Assert.Equal("", GameStringBuilder.ToString());
    }

    [Fact]
    public void RotatesAroundThePivot()
    {
        // The offset (1,0,0) from the pivot turned 90° about Y gives (0,0,-1); adding the pivot
        // back gives (1,0,-1). Unity's == compares vectors approximately.
        Assert.True(new Vector3(2, 0, 0).RotatePointAroundPivot(new Vector3(1, 0, 0), Vector3.up, 90) == new Vector3(1, 0, -1));
    }

    [Fact]
    public void LayerMasksSetAndExcludeBits()
    {
        // Layers 0 and 3 give 1 + 8 = 9; a repeated layer sets its bit once.
        Assert.Equal(9, (int)new[] { 0, 3 }.ToLayerMask());
        Assert.Equal(8, (int)new[] { 3, 3 }.ToLayerMask());

        LayerMask mask = 0b1011;
        // Clearing bit 3 of 0b1011 leaves 0b0011.
        Assert.Equal(0b0011, (int)mask.ExludeLayer(3));
        Assert.Equal(0b1011, (int)mask.ExludeLayer(0));
        // Masking out 0b1010 clears bits 1 and 3, leaving 0b0001; an empty mask changes nothing.
        Assert.Equal(0b0001, (int)mask.ExludeLayerMask(0b1010));
        Assert.Equal(0b1011, (int)mask.ExludeLayerMask(0));
    }

    [Fact]
    public void ConditionPassesOnlyWhenEveryPredicatePasses()
    {
        var c = new Condition();
        // With no predicates the condition passes, even for a null argument.
        Assert.True(c.CheckConditions(null));
        int calls = 0;
        Func<object, bool> counted = o => { calls++; return true; };
        Func<object, bool> isInt = o => o is int;
        c.AddCondition(counted);
        // The same delegate added twice is stored once, so one check calls it once.
        c.AddCondition(counted);
        c.AddCondition(isInt);
        Assert.True(c.CheckConditions(1));
        Assert.Equal(1, calls);

        c.RemoveCondition(counted);
        c.AddCondition(counted);
        // After a remove and re-add, counted comes after isInt; isInt fails on "x" and the check
        // stops there, so calls stays 1.
        Assert.False(c.CheckConditions("x"));
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ControllerKeepsTheHighestLevelsState()
    {
        // Before any SetState, the default state is reported with level int.MinValue.
        var c = new Controller<string>("free", ControllerStatePolicy<string>.HighestLevelState, ControllerLevelPolicy<string>.HighestLevel);
        Assert.Equal(("free", int.MinValue), (c.GetState(), c.GetLevel()));
        c.SetState("slow", 1);
        c.SetState("stop", 5);
        Assert.Equal(("stop", 5), (c.GetState(), c.GetLevel()));
        // Setting the default state at level 5 removes that level, so the highest remaining one,
        // slow at 1, takes over.
        c.SetState("free", 5);
        Assert.Equal(("slow", 1), (c.GetState(), c.GetLevel()));

        Assert.Null(ControllerStatePolicy<string>.HighestLevelState(new Dictionary<int, string>()));
        // An empty dictionary yields null, and int.MinValue works as an ordinary level key.
        Assert.Equal("low", ControllerStatePolicy<string>.HighestLevelState(new Dictionary<int, string> { [int.MinValue] = "low" }));
    }

    [Fact]
    public void ProductCreatesOnlyConfiguredEntriesOfItsType()
    {
        var factory = ScriptableObject.CreateInstance<ProductSoFlower>();
        Assert.Null(factory.Create(1));

        var flower = ScriptableObject.CreateInstance<ProductSoFlower>();
        flower.ID = 1;
        var other = ScriptableObject.CreateInstance<Debug_M>();
        other.ID = 2;
        // The private list is filled by name. Entry 2 is a Debug_M, not this factory's type, so
        // Create(2) returns null, like the missing ID 3.
        DaveScene.Set(factory, "ItemDatas", new ScriptDataBase[] { flower, other });
        Assert.Same(flower, factory.Create(1));
        Assert.Null(factory.Create(2));
        Assert.Null(factory.Create(3));

        var twins = ScriptableObject.CreateInstance<ProductSoFlower>();
        DaveScene.Set(twins, "ItemDatas", new ScriptDataBase[] { flower, flower });
        // Two entries with the same ID make Create throw ArgumentException instead of picking one.
        Assert.Throws<ArgumentException>(() => twins.Create(1));
    }
}
