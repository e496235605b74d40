/*
 * Empty singleton component whose Instance finds or creates its object.
 */
namespace FenbeNia
{
    using UnityEngine;

    public class PopupManager : PrinoToSingletonNewGameObject<PopupManager>
    {
    }
}
