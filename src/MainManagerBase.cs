/*
 * Runs the subclass's Initialize once, on the first Update; any override of Update must call
 * base.Update for this to happen.
 */
using UnityEngine;
using Cross;

public abstract class MainManagerBase : SingletonDontDestroy<MainManagerBase>
{
    private bool init = true;

    protected virtual void Update()
    {
        if (init)
        {
            init = false;
            Initialize();
        }
    }

    protected abstract void Initialize();
}
