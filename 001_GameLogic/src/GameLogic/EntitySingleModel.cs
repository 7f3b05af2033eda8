using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Loads the single model (the dress item's ModelData) of an entity that has no combined skin.
    /// </summary>
    internal static class EntitySingleModel
    {
        /// <summary>
        /// The dress item's model data, or null when the entity has no dress.
        /// </summary>
        public static ModelData GetModelData(EntityBase entity)
        {
            if (entity.dress == 0 || LuaGameDataControler.Instance.GetDataItem("ItemData", (int)entity.dress) == null)
            {
                return null;
            }
            return GameData<ModelData>.GetData(entity.dressModel);
        }

        /// <summary>
        /// Loads the model and calls back with it; logs and does nothing when there is none.
        /// </summary>
        public static void Load(EntityBase entity, System.Action<GameObject> loaded)
        {
            ModelData data = GetModelData(entity);
            if (data == null || string.IsNullOrEmpty(data.prefabName))
            {
                LoggerHelper.Warning("no model: " + entity);
                return;
            }
            SubAssetLoader.GetAvatarInstance(data.prefabName, loaded, SubAssetLoader.MeshQualityFlag.MID);
        }
    }
}
