/*
 * Lifecycle contract for a game screen: load, per-frame update, draw and exit.
 */
using Microsoft.Xna.Framework;
namespace tankTest
{
    public interface IState
    {
        void OnLoad();

        void OnDraw();

        void OnUpdate();

        void OnExit();
    }
}
