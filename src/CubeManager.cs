using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rolls the level's jellies: every movable jelly moves one cell at once. A jelly stops at the edge of
/// the ground or before a static cube, and a jelly behind one that cannot move stays too.
/// </summary>
public class CubeManager : Singleton<CubeManager>
{
    private List<CubeController> m_Cubes = new List<CubeController>();

    public void RegisterCube(CubeController controller)
    {
        m_Cubes.Add(controller);
    }

    public void ClearData()
    {
        m_Cubes.Clear();
    }

    public void RollCube(Vector3 dir)
    {
        List<CubeController> movable = new List<CubeController>();
        List<Vector3> blocked = new List<Vector3>();
        foreach (CubeController cube in m_Cubes)
        {
            if (cube.IsMoving())
            {
                return;
            }
            if (cube.m_IsStatic)
            {
                blocked.Add(cube.m_Cell);
            }
            else
            {
                movable.Add(cube);
            }
        }

        // Ground cells are the tiles GroundManager laid for the current arena, one cell below the jellies.
        List<Vector3> ground = new List<Vector3>();
        foreach (Transform tile in Singleton<GroundManager>.Instance.transform)
        {
            ground.Add(tile.position + new Vector3(0, 1, 0));
        }

        // The jelly furthest ahead decides first, so the ones behind know whether its cell frees up.
        movable.Sort((a, b) => Ahead(b, dir).CompareTo(Ahead(a, dir)));
        List<CubeController> moving = new List<CubeController>();
        foreach (CubeController cube in movable)
        {
            Vector3 target = cube.m_Cell + dir;
            if (ground.Contains(target) && !blocked.Contains(target))
            {
                moving.Add(cube);
            }
            else
            {
                blocked.Add(cube.m_Cell);
            }
        }
        if (moving.Count == 0)
        {
            return;
        }

        foreach (CubeController cube in movable)
        {
            cube.m_Direction.Push(moving.Contains(cube) ? dir : Vector3.zero);
        }
        foreach (CubeController cube in moving)
        {
            cube.Move(dir);
        }

        Singleton<SoundManager>.Instance.PlayJellyMove(moving[0].transform.position);
        HESingleton<BackSpace>.Instance.AddStep();
        HESingleton<OperationToExcel>.Instance.StoreOperation(dir);
        Singleton<LevelManager>.Instance.IsMoveCube = true;

        if (!Singleton<GameDataManager>.Instance.IsTutorialFinished && Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 1)
        {
            Singleton<GameDataManager>.Instance.Step++;
            HESingleton<UIManager>.Instance.TutorialsPlayAnimation(Singleton<GameDataManager>.Instance.Step);
        }
    }

    private static float Ahead(CubeController cube, Vector3 dir)
    {
        return cube.m_Cell.x * dir.x + cube.m_Cell.z * dir.z;
    }
}
