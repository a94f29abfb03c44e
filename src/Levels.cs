/*
 * Names the scene build indexes and loads a scene by index through Application.LoadLevel; LevelID
 * carries the same numbers under partly different names.
 */
using UnityEngine;

public static class Levels
{
    public const int MainMenu = 0;
    public const int StudyCards = 1;
    public const int Exam = 2;
    public const int About = 3;
    public const int Settings = 4;

    // The same levels as an enum, with the constants' numbers
    public enum LevelID
    {
        MainMenu = Levels.MainMenu,
        CardScene = Levels.StudyCards,
        Exam = Levels.Exam,
        Credits = Levels.About,
        Settings = Levels.Settings
    }

    public static void SelectLevel(int level)
    {
        Application.LoadLevel(level);
    }
}
