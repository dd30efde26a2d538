/*
 * Exercises single components inside the test process: GameDataManager's persistent flags and
 * progress, OperationToExcel's move file, BackSpace's undo budget, and CubeManager's rolling.
 * Every class is in the InProcess collection, so xunit runs them one at a time against the shared
 * singletons. Each test resets the game data with InProcess.FreshData before use.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("InProcess")]
public class GameDataRules
{
    private GameDataManager m_Data;

    public GameDataRules()
    {
        // xunit builds a new instance for each test, so every test starts from fresh data.
        InProcess.FreshData();
        m_Data = Singleton<GameDataManager>.Instance;
    }

    [Fact]
    public void LatchesOnlyEverTurnOn()
    {
        m_Data.UnLockAllLevel = true;
        m_Data.IsInfinity = true;
        m_Data.IsTutorialFinished = true;
        m_Data.Evaluate = true;
        m_Data.SetAnswerPlayed(3, true);
        // After each flag has been set, assigning false must leave it true.
        m_Data.UnLockAllLevel = false;
        m_Data.IsInfinity = false;
        m_Data.IsTutorialFinished = false;
        m_Data.Evaluate = false;
        m_Data.SetAnswerPlayed(3, false);
        Assert.True(m_Data.UnLockAllLevel && m_Data.IsInfinity && m_Data.IsTutorialFinished && m_Data.Evaluate && m_Data.GetAnswerPlayed(3));
    }

    [Fact]
    public void ProgressOnlyMovesForwardAndLevel20GivesASkip()
    {
        // Reaching level 20 prints the score report. Setting 12 afterwards must not lower the
        // progress, and SkipCount ends at 2.
        string printed = InProcess.Printed(() => m_Data.LastLevel = 20);
        Assert.Contains("HEGameKit.ReportScore 20", printed);
        m_Data.LastLevel = 12;
        m_Data.LastLevel = 20;
        Assert.Equal(20, m_Data.LastLevel);
        Assert.Equal(2, m_Data.SkipCount);
    }

    [Fact]
    public void AClearIsReportedOnceAndACrownOnlyOnce()
    {
        string first = InProcess.Printed(() =>
        {
            m_Data.GameLevelSkip(7, 0);
            m_Data.SetGameLevelCrown(7, true);
        });
        string again = InProcess.Printed(() =>
        {
            m_Data.GameLevelSkip(7, 0);
            m_Data.SetGameLevelCrown(7, true);
            // A level past GameLevelCount must print nothing.
            m_Data.GameLevelSkip(AppConfig.GameLevelCount + 1, 0);
        });
        Assert.Contains("level_clear {\"levelName\":\"GameLevel_7\"", first);
        Assert.Contains("level_crown_retry", first);
        // Repeating the skip and crown calls prints nothing, because each event is reported only
        // once per level.
        Assert.Equal(string.Empty, again);
        Assert.Equal(0, m_Data.GetGameLevelSkip(7));
        Assert.True(m_Data.GetGameLevelCrown(7));
    }
}

[Collection("InProcess")]
public class MoveRecordingRules
{
    [Fact]
    public void AxisMovesAreRecordedAndAnUndoTakesBackTheLastAndOnlyTheLastRecordIsKept()
    {
        string folder = InProcess.FreshData();
        string working = Directory.GetCurrentDirectory();
        // StoreData writes test.csv to the current directory, so the directory is switched to the
        // data folder and restored in finally.
        OperationToExcel recorder = new GameObject().AddComponent<OperationToExcel>();
        try
        {
            Directory.SetCurrentDirectory(folder);
            for (int i = 0; i < 6; i++)
            {
                recorder.StoreOperation(new Vector3(-1, 0, 0));
            }
            // This first write of six L moves is expected to be replaced by the later one.
            recorder.StoreData();
            recorder.StoreOperation(new Vector3(1, 0, 0));
            recorder.StoreOperation(new Vector3(0, 0, 1));
            // The diagonal move is not a single axis, so nothing is recorded for it.
            recorder.StoreOperation(new Vector3(1, 0, 1));
            recorder.StoreOperation(new Vector3(-1, 0, 0));
            // Undo drops the L just stored. The second write therefore holds R, U, D and the
            // closing #.
            recorder.ResumeOneStep();
            recorder.StoreOperation(new Vector3(0, 0, -1));
            recorder.StoreData();
        }
        finally
        {
            Directory.SetCurrentDirectory(working);
        }
        Assert.Equal("R;U;D;#", File.ReadAllText(Path.Combine(folder, "test.csv")).Trim());
    }
}

[Collection("InProcess")]
public class UndoBudgetRules
{
    private Text m_Label = new GameObject("Text").AddComponent<Text>();
    private BackSpace m_BackSpace;
    private CubeController m_Cube = new GameObject("Jelly").AddComponent<CubeController>();

    public UndoBudgetRules()
    {
        InProcess.FreshData();
        // The undo button gets the label and a budget of 2 undos.
        m_BackSpace = InProcess.Make<BackSpace>("resume", m_Label, "resumeCount", 2);
        m_BackSpace.RegisterCube(m_Cube);
        // Undo is refused while controls are locked, so each test starts with them unlocked.
        HESingleton<InputManager>.Instance.UnlockControls();
    }

    private void Roll(Vector3 dir)
    {
        m_Cube.m_Cell += dir;
        m_Cube.m_Direction.Push(dir);
        m_BackSpace.AddStep();
    }

    [Fact]
    public void NothingIsUndoneWithoutAStepOrWhileControlsAreLocked()
    {
        // With no step taken yet, this undo must spend nothing.
        m_BackSpace.BackSpaceOneStep();
        Roll(new Vector3(1, 0, 0));
        HESingleton<InputManager>.Instance.LockControls();
        m_BackSpace.BackSpaceOneStep();
        Assert.Equal(2, m_BackSpace.GetResumeCount());
        Assert.Equal("x2", m_Label.text);
        Assert.Equal(new Vector3(1, 0, 0), m_Cube.m_Cell);
    }

    [Fact]
    public void UnlimitedUndoBoughtOnceTheBudgetIsSpentStillTakesMovesBack()
    {
        Vector3 right = new Vector3(1, 0, 0);
        // Two roll-and-undo pairs spend the whole budget of 2, after which the label shows +.
        for (int i = 0; i < 2; i++)
        {
            Roll(right);
            m_BackSpace.BackSpaceOneStep();
        }
        Assert.Equal("+", m_Label.text);
        // With unlimited undo bought, the undo still works, returning the cell to zero, and the
        // label shows ∞.
        Singleton<GameDataManager>.Instance.IsInfinity = true;
        Roll(right);
        m_BackSpace.BackSpaceOneStep();
        Assert.Equal(Vector3.zero, m_Cube.m_Cell);
        Assert.Equal("∞", m_Label.text);
    }

    [Fact]
    public void AWalkBackThroughStillMovesEndsWhereAHistoryRunsOut()
    {
        // A zero-length roll leaves the cell unchanged. The undo walks back through it until the
        // history is empty and spends one undo, 2 to 1.
        Roll(Vector3.zero);
        m_BackSpace.BackSpaceOneStep();
        Assert.Empty(m_Cube.m_Direction);
        Assert.Equal("x1", m_Label.text);
    }
}

[Collection("InProcess")]
public class RollRules
{
    [Fact]
    public void JelliesStopAtTheEdgeAndBeforeStaticCubesAndTheOnesBehindStayToo()
    {
        // Sound is turned off and the tutorial marked finished before any cube exists.
        InProcess.FreshData();
        Singleton<GameDataManager>.Instance.IsSound = false;
        Singleton<GameDataManager>.Instance.IsTutorialFinished = true;
        // One row of ground, x 0 to 5.
        for (int x = 0; x <= 5; x++)
        {
            GameObject tile = new GameObject("Tile");
            tile.transform.SetParent(Singleton<GroundManager>.Instance.transform);
            tile.transform.position = new Vector3(x, -0.5f, 0);
        }
        // Back sits at 0, front at 1, and a static cube at 4, on ground tiles from 0 to 5.
        CubeController back = Cube(0, false);
        CubeController front = Cube(1, false);
        Cube(4, true);
        Vector3 right = new Vector3(1, 0, 0);

        CubeManager.Instance.RollCube(right);
        // The second roll comes before Settle. Front is still at 2 and back's history only grows
        // again on the third roll, so this roll moved nothing while the transforms lagged their
        // cells.
        CubeManager.Instance.RollCube(right);
        Assert.Equal(new Vector3(2, 0.5f, 0), front.m_Cell);
        Settle(back, front);
        CubeManager.Instance.RollCube(right);
        Settle(back, front);
        Assert.Equal(new Vector3(3, 0.5f, 0), front.m_Cell);
        Assert.Equal(new Vector3(2, 0.5f, 0), back.m_Cell);
        // Back's two history entries are the first and third rolls, 0 to 1 and 1 to 2.
        Assert.Equal(2, back.m_Direction.Count);

        // The static cube at 4 blocks front at 3, and back stays behind it at 2. The roll along z
        // finds no ground, so the history count stays 2.
        CubeManager.Instance.RollCube(right);
        CubeManager.Instance.RollCube(new Vector3(0, 0, 1));
        Assert.Equal(new Vector3(3, 0.5f, 0), front.m_Cell);
        Assert.Equal(2, back.m_Direction.Count);
        // Both cubes move left one tile, 2 to 1 and 3 to 2. The asserts show ClearData leaves the
        // cells where they are.
        CubeManager.Instance.RollCube(-right);
        CubeManager.Instance.ClearData();
        Assert.Equal(new Vector3(1, 0.5f, 0), back.m_Cell);
        Assert.Equal(new Vector3(2, 0.5f, 0), front.m_Cell);
    }

    private static CubeController Cube(float x, bool isStatic)
    {
        CubeController cube = new GameObject("Cube").AddComponent<CubeController>();
        // Position and cell start equal, so a new cube counts as settled.
        cube.transform.position = cube.m_Cell = new Vector3(x, 0.5f, 0);
        cube.m_IsStatic = isStatic;
        CubeManager.Instance.RegisterCube(cube);
        return cube;
    }

    // The roll's tween has run its course.
    private static void Settle(params CubeController[] cubes)
    {
        foreach (CubeController cube in cubes)
        {
            // Snapping each transform onto its cell makes the roll count as finished before the
            // next one.
            cube.transform.position = cube.m_Cell;
        }
    }
}
