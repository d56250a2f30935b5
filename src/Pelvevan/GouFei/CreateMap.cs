/*
 * Builds level geometry from a numbered MapAsset. The constructor fetches the game core stored
 * under "GouFei" and loads the floor and wall prefabs once. CreateAMap then loads the map asset
 * and walks its grid, instantiating one prefab per cell under the matching parent transform.
 */
using UnityEngine;
using Pelvevan.Main;

namespace Pelvevan.GouFei
{
    public class CreateMap
    {
        //游戏核心类
        GameMainGouFei gameMain;

        //地板预制
        GameObject floor;
        //墙壁预制
        GameObject wall;

        MapAsset map;

        /// <summary>
        /// Cell codes stored in MapAsset: -1 leaves the cell empty, 0 spawns a floor and 1 spawns a
        /// wall; only these three are handled.
        /// </summary>
        public enum MapType
        {
            None = -1,
            Floor,
            wall
        }

        public CreateMap()
        {
            gameMain = FenraTra.Instance.DataCenter.Get<GameMainGouFei>("GouFei");
            floor = gameMain.Assets.Load<GameObject>
                ("Assets/Games/GouFei/Prefab/Model/Map/Floor.prefab").asset as GameObject;
            wall = gameMain.Assets.Load<GameObject>
                ("Assets/Games/GouFei/Prefab/Model/Map/Wall.prefab").asset as GameObject;
        }

        /// <summary>
        /// 创建一个地图
        /// </summary>
        public void CreateAMap(int i)
        {
            // The number picks the asset file by name, e.g. 2 loads GouFeiMapAsset_2.asset; the
            // map stays in the field for CreateLand to read.
            map = gameMain.Assets.Load<MapAsset>
                 (string.Format("Assets/Games/GouFei/MapData/GouFeiMapAsset_{0}.asset",i)).asset as MapAsset;
            CreateLand();
        }

        

        /// <summary>
        /// 创建地板
        /// </summary>
        void CreateLand()
        {
            for (int j = 0; j < map.Hang.Count; j++)
            {
                for (int k = 0; k < map.Hang[j].Lie.Count; k++)
                {

                    CreateAObj((MapType)map.Hang[j].Lie[k], k, 0, j);
                }
            }
        }

        /// <summary>
        /// 根据 x y z 生成物体
        /// </summary>
        /// <param name="type"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        void CreateAObj(MapType type,float x,float y,float z)
        {
            //物体生成的地方
            GameObject go = null;

            switch (type)
            {
                case MapType.None:
                    return;
                case MapType.Floor:
                    go = GameObject.Instantiate(floor, gameMain.FloorParent);

                    break;
                case MapType.wall:
                    go = GameObject.Instantiate(wall, gameMain.WallParent);

                    break;
            }

            // The Hang index becomes negative z and the Lie index becomes x, so Lie[3] in Hang[2]
            // lands at (3, 0, -2) relative to its parent.
            go.transform.localPosition = new Vector3(x, y,-z);
        }

        public void ClearMap()
        {

        }

    }
}
