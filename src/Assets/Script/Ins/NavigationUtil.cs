/*
 * Steps creatures along grid paths one cell at a time, each frame. AStarMoveToUpdate records a
 * destination. The private update snaps the creature onto its claimed next cell once it is within
 * stop distance. It then picks the next cell from the stored path or a fresh A* search, and gives
 * up the step when another living creature already holds that cell as its claimed next cell. Move
 * then advances the position toward the claimed cell at the nav speed. Point.Zero means "no point"
 * throughout, so cell (0,0) can never be a destination or a next step.
 */
using UnityEngine;
using System.Collections.Generic;

public static class NavigationUtil
{
    /// <summary>
    /// Distance under which a creature counts as having reached a cell; TurnTo also leaves rotation
    /// alone for direction vectors this short.
    /// </summary>
    public const float MOVE_STOP_DISTANCE = 0.2f;
    const int A_STAR_DISTANCE = 7;

    /// <summary>
    /// Teleports the creature onto the cell; clearing navInfo drops any path in progress.
    /// </summary>
    public static void SetPosition(Creature creature, Point point)
    {
        creature.SetCurPoint(point);
        creature.Position = Singleton<MapManager>.Ins.ChangePointTo3D(point);
        creature.mon_type = creature.creatureConfigVo.mon_type;
        creature.Rotation = Quaternion.Euler(Const.DEFAULT_BATTLE_ENTITY_ROTATION);
        creature.navInfo.Clear();
    }

    public static void CheckMoveUpdate(Creature creature)
    {
        // Nothing moves when there is no destination or the creature already stands on it.
        if (creature.navInfo.destPoint != Point.Zero && creature.navInfo.destPoint != creature.navInfo.currentPoint)
        {
            AStarMoveToUpdate(creature);
        }
    }

    public static void AStarMoveToUpdate(Creature creature, Point destPoint)
    {
        creature.navInfo.destPoint = destPoint;
        CheckMoveUpdate(creature);
    }

    /// <summary>
    /// realNextPoint is the cell this creature has claimed, and wantNextPoint is the one it would
    /// like before conflicts are checked.
    /// </summary>
    static void AStarMoveToUpdate(Creature creature)
    {
        if (creature.navInfo.realNextPoint != Point.Zero)
        {
            Vector3 currentPosition = Singleton<MapManager>.Ins.ChangePointTo3D(creature.navInfo.realNextPoint);
            if (Vector3.Distance(creature.Position, currentPosition) < MOVE_STOP_DISTANCE)
            {
                creature.Position = currentPosition;
                creature.SetCurPoint(creature.navInfo.realNextPoint);
                creature.navInfo.wantNextPoint = Point.Zero;
                creature.navInfo.realNextPoint = Point.Zero;
            }
        }

        // Example: if this creature wants (5,3) and another living creature's realNextPoint is
        // already (5,3), nextPoint becomes Point.Zero and Move does nothing this frame.
        Point nextPoint = GetNextPoint(creature);
        creature.navInfo.wantNextPoint = nextPoint;
        if (nextPoint != Point.Zero)
        {
            var c = Battlefield.Ins.GetListCreature();
            foreach (var item in c)
            {
                if (creature != item && nextPoint == item.navInfo.realNextPoint)
                {
                    nextPoint = Point.Zero;
                    break;
                }
            }
        }
        creature.navInfo.realNextPoint = nextPoint;
        Move(creature);
    }

    private static Point GetNextPoint(Creature creature)
    {
        Point nextPoint = Point.Zero;

        // The stored path is reused only while the destination is unchanged and its next cell is
        // empty; otherwise the path is cleared and searched again.
        if (!creature.navInfo.IsDestChange())
        {
            // 要走的下个点
            nextPoint = creature.navInfo.GetCurrentNextPoint();
            if (nextPoint != Point.Zero)
            {
                if (Singleton<AStarNavigation>.Ins.IsEmpty(nextPoint))
                {
                    return nextPoint;
                }
            }
        }

        // 寻路
        creature.navInfo.Clear();

        List<Point> path = Singleton<AStarNavigation>.Ins.FindInteractiveAStarPath(creature);

        if (path != null)
        {
            // Only paths longer than two points are kept, with path[1] taken as the next step;
            // shorter paths leave nextPoint at Point.Zero, so the creature holds still.
            if (path.Count > 2)
            {
                creature.navInfo.path = path;
                nextPoint = creature.navInfo.path[1];
            }
        }

        return nextPoint;
    }

    private static void Move(Creature creature)
    {
        if (creature.navInfo.realNextPoint != Point.Zero)
        {
            Vector3 nextPosition = Singleton<MapManager>.Ins.ChangePointTo3D(creature.navInfo.realNextPoint);
            Vector3 moveDir = nextPosition - creature.Position;

            TurnTo(creature, moveDir);
            // The step is speed times frame time along the direction, for example speed 2 and
            // deltaTime 0.05 move 0.1 units.
            Vector3 v3 = moveDir.normalized * creature.navInfo.speed * Singleton<TimeSystemMgr>.Ins.deltaTime;
            creature.Position += v3;
            creature.DoMove();
        }
    }

    public static void TurnTo(Creature creature, Vector3 moveDir)
    {
        // Vectors shorter than the stop distance leave rotation as it is, and dropping y turns the
        // creature only around the vertical axis.
        if (moveDir.magnitude > MOVE_STOP_DISTANCE)
        {
            moveDir.y = 0;
            creature.Rotation = Quaternion.LookRotation(moveDir.normalized);
        }
    }
}
