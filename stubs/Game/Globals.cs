// Stand-in for the game's saved globals and the enums its scripts use.
using System.Collections.Generic;

public static class SchoolGlobals
{
    public static float SchoolAtmosphere = 100f;
}

public static class ClassGlobals
{
    public static int BiologyGrade;
    public static int ChemistryGrade;
    public static int LanguageGrade;
    public static int PhysicalGrade;
    public static int PsychologyGrade;
}

public static class StudentGlobals
{
    /// <summary>
    /// The dying and dead flags live only in these sets while the process runs and are never saved,
    /// unlike the game's saved globals, which keep them across sessions.
    /// </summary>
    private static readonly HashSet<int> Dying = new HashSet<int>();
    private static readonly HashSet<int> Dead = new HashSet<int>();
    public static int MaleUniform = 1;
    public static int FemaleUniform = 1;

    public static void SetStudentDying(int studentID, bool value)
    {
        if (value) Dying.Add(studentID); else Dying.Remove(studentID);
    }

    public static bool GetStudentDying(int studentID)
    {
        return Dying.Contains(studentID);
    }

    public static void SetStudentDead(int studentID, bool value)
    {
        if (value) Dead.Add(studentID); else Dead.Remove(studentID);
    }

    public static bool GetStudentDead(int studentID)
    {
        return Dead.Contains(studentID);
    }
}

public enum PersonaType
{
    None,
    Loner,
    TeachersPet,
    Heroic,
    Coward,
    Evil,
    SocialButterfly,
    Lovestruck
}

public enum ClubType
{
    None,
    Drama,
    Occult,
    Art,
    Teacher,
    GymTeacher,
    Nurse,
    Ganguro
}

public enum StudentWitnessType
{
    None,
    Murder
}

public enum SubtitleType
{
    None,
    FemaleMurderReport
}

public enum NotificationType
{
    Undefined
}

public enum PromptOwnerType
{
    Undefined,
    Person,
    Door,
    Weapon
}
