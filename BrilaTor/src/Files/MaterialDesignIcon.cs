using System;
using System.IO;
using BrilaTor.Enums;

namespace BrilaTor.Files
{
    /// <summary>
    /// Paths of the Material Design icon images shipped in the program folder, as
    /// Icons/MaterialDesign/&lt;category&gt;/&lt;name&gt;_&lt;color&gt;.png.
    /// </summary>
    public static class MaterialDesignIcon
    {
        public enum MaterialDesignIconCategory
        {
            AV,
            Communication,
            Content,
            content,
            Device,
            device,
            File,
            ImageAndPhoto,
            MapsAndTransportation,
            NOTIFICATION,
            Navigation,
            navigation,
            action
        }

        public static string GetMaterialDesignIconPath(MaterialDesignIconCategory category, string iconName, eIconColor color = eIconColor.Black)
        {
            return Path.Combine(AppContext.BaseDirectory, "Icons", "MaterialDesign", GetFolder(category), iconName + "_" + GetColorName(color) + ".png");
        }

        /// <summary>
        /// The color part of an icon file name; the spellings of one color share their images.
        /// </summary>
        internal static string GetColorName(eIconColor color)
        {
            return color == eIconColor.Grey ? "gray" : color.ToString().ToLowerInvariant();
        }

        private static string GetFolder(MaterialDesignIconCategory category)
        {
            switch (category)
            {
                case MaterialDesignIconCategory.ImageAndPhoto:
                    return "image";
                case MaterialDesignIconCategory.MapsAndTransportation:
                    return "maps";
                default:
                    return category.ToString().ToLowerInvariant();
            }
        }
    }
}
