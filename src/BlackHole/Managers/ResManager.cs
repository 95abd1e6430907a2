/*
 * Maps a ResType to one of AppConst's folder prefixes and loads from Unity's Resources. LoadRes
 * appends an asset name and loads one asset, while LoadAllRes loads everything of type T under the
 * folder itself. Both switch on the same cases, so a new ResType needs a case in each.
 */
using UnityEngine;

using BlackHole.Global;

namespace BlackHole.Managers
{
    public class ResManager
    {
        public static T LoadRes<T>(ResType type, string name) where T : Object
        {
            T res = null;
            string path = null;
            // A null or empty name skips loading and returns null.
            if (!string.IsNullOrEmpty(name))
            {
                switch (type)
                {
                    case ResType.UIPrefab:
                        // For example, UIPrefab with "CoverView" gives the path
                        // "Prefabs/UI/CoverView".
                        path = AppConst.UIPrefabLoadPath + name;
                        break;

                    case ResType.ScenePrefab:
                        path = AppConst.scenePrefabLoadPath + name;
                        break;

                    case ResType.AudioPrefab:
                        path = AppConst.audioPrefabLoadPath + name;
                        break;

                    case ResType.PlayerSprite:
                        path = AppConst.playerSpriteLoadPath + name;
                        break;

                    case ResType.Sprite:
                        path = AppConst.spriteLoadPath + name;
                        break;

                    case ResType.Audio:
                        path = AppConst.audiosLoadPath + name;
                        break;

                    case ResType.Materials:
                        path = AppConst.materialLoadPath + name;
                        break;

                    default:
                        break;
                }

                // Resources.Load takes a path relative to a Resources folder, without extension,
                // and returns null when nothing of type T is there.
                res = Resources.Load<T>(path);
            }

            return res;
        }

        public static T[] LoadAllRes<T>(ResType type) where T : Object
        {
            T[] ress = null;
            string path = null;

            switch (type)
            {
                case ResType.UIPrefab:
                    path = AppConst.UIPrefabLoadPath;
                    break;

                case ResType.ScenePrefab:
                    path = AppConst.scenePrefabLoadPath;
                    break;

                case ResType.AudioPrefab:
                    path = AppConst.audioPrefabLoadPath;
                    break;

                case ResType.PlayerSprite:
                    path = AppConst.playerSpriteLoadPath;
                    break;

                case ResType.Sprite:
                    path = AppConst.spriteLoadPath;
                    break;

                case ResType.Audio:
                    path = AppConst.audiosLoadPath;
                    break;

                case ResType.Materials:
                    path = AppConst.materialLoadPath;
                    break;

                default:
                    break;
            }

            // Loads every T under the folder with no name check; for example, PlayerSprite loads
            // all assets under Sprites/Player/Skin/.
            ress = Resources.LoadAll<T>(path);

            return ress;
        }        
    }
}
