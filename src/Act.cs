namespace WWFlyers
{
    // Every act the player can bind, one per row of Controls.All and in the same order. The names
    // are also the keys the bindings are saved under.
    public enum Act
    {
        Climb,
        Dive,
        TurnLeft,
        TurnRight,
        RudderLeft,
        RudderRight,
        ThrottleUp,
        ThrottleDown,
        PlaneFire,
        Bomb,
        Camera,
        GunLeft,
        GunRight,
        GunUp,
        GunDown,
        CannonFire,
        Binoculars,
        Back,
        ZoomIn,
        ZoomOut,
        TrimLonger,
        TrimShorter,
        TrimReset,
        FineAim,
        Confirm,
        Menu,
        Scoreboard,
        Chat,
        Help,
        TeamOrder,
    }
}
