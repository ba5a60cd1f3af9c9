/*
 * Scene loader whose prepare and complete hooks only forward the level name to the base loader.
 */
using UnityEngine;

public class UnitySceneLoader_Custom : UnitySceneLoader
{
    protected override void _OnPrepareLoadLevel(string level)
    {
        base._OnPrepareLoadLevel(level);
    }

    protected override void _OnCompleteLoadLevel(string level)
    {
        base._OnCompleteLoadLevel(level);
    }
}
