/*
 * Supplies a fixed catalogue that pairs lowercase identifiers (Value) with Chinese display labels
 * (Name), rebuilt from literals on every call to GetItemList. Nothing is read from input, files or
 * other classes. The list and every Model.Item in it are created inside the method, so nothing is
 * shared between calls or between ItemBll instances. Entries come back in exactly the order they
 * are added below, so anything that shows or scans the list in sequence sees that order. Changing
 * the catalogue means editing the Add calls themselves.
 */
using System.Collections.Generic;

namespace Bll
{
    /// <summary>
    /// Declares no fields, so instances carry no state. Creating a new ItemBll for each use or
    /// reusing one gives the same result.
    /// </summary>
    public class ItemBll
    {
        /// <summary>
        /// Returns a newly allocated list each time, so a caller may sort, filter or remove entries
        /// without affecting what the next call returns. The result is never null and never empty.
        /// Nothing checks Value for uniqueness. Adding a pair whose Value already appears simply
        /// yields two entries, and converting the list into a dictionary keyed on Value with
        /// Dictionary.Add or ToDictionary would then throw on the repeated key.
        /// </summary>
        public List<Model.Item> GetItemList()
        {
            // Created with the parameterless constructor, so the backing array is reallocated a
            // few times as it grows. The final size is set only by the number of Add calls that
            // follow, not by any constant.
            List<Model.Item> query = new List<Model.Item>();

            // Value is an identifier made of lowercase letters, digits and underscores, and Name
            // is a separate Chinese label for it. The two strings are independent, so editing a
            // label leaves the matching identifier untouched, and the reverse also holds.
            query.Add(new Model.Item { Value = "cutgrass", Name = "草" });
            query.Add(new Model.Item { Value = "twigs", Name = "树枝" });
            query.Add(new Model.Item { Value = "log", Name = "木头" });
            query.Add(new Model.Item { Value = "charcoal", Name = "木炭" }); 
            query.Add(new Model.Item { Value = "flint", Name = "燧石" });
            query.Add(new Model.Item { Value = "nitre", Name = "硝石" });
            query.Add(new Model.Item { Value = "rocks", Name = "岩石" });
            query.Add(new Model.Item { Value = "goldnugget", Name = "黄金" });
            query.Add(new Model.Item { Value = "rope", Name = "绳子" });
            query.Add(new Model.Item { Value = "boards", Name = "木板" });
            query.Add(new Model.Item { Value = "cutstone", Name = "石砖" });
            query.Add(new Model.Item { Value = "carrot", Name = "胡萝卜" });
            query.Add(new Model.Item { Value = "depleted_grass", Name = "草根" });
            query.Add(new Model.Item { Value = "dug_sapling", Name = "可种的树苗" });
            query.Add(new Model.Item { Value = "dug_berrybush", Name = "可种的果树丛" });
            query.Add(new Model.Item { Value = "papyrus", Name = "纸" });
            query.Add(new Model.Item { Value = "houndstooth", Name = "犬牙" });
            query.Add(new Model.Item { Value = "pigskin", Name = "猪皮" });
            query.Add(new Model.Item { Value = "silk", Name = "蜘蛛丝" });
            query.Add(new Model.Item { Value = "spidergland", Name = "蜘蛛腺体" });
            query.Add(new Model.Item { Value = "spidereggsack", Name = "蜘蛛卵" });
            query.Add(new Model.Item { Value = "beardhair", Name = "胡子" });
            query.Add(new Model.Item { Value = "beefalowool", Name = "牛毛" });
            query.Add(new Model.Item { Value = "livinglog", Name = "活木头" });
            query.Add(new Model.Item { Value = "nightmarefuel", Name = "噩梦燃料" });
            query.Add(new Model.Item { Value = "gears", Name = "齿轮" });
            query.Add(new Model.Item { Value = "transistor", Name = "晶体管" }); 
            query.Add(new Model.Item { Value = "marble", Name = "大理石" });
            query.Add(new Model.Item { Value = "boneshard", Name = "骨块" });
            query.Add(new Model.Item { Value = "ice", Name = "冰" });
            query.Add(new Model.Item { Value = "poop", Name = "便便" });
            query.Add(new Model.Item { Value = "ash", Name = "灰" });
            // The six gem entries differ only by the colour word in front of gem. Their Names
            // likewise differ only in the first character, which gives the colour.
            query.Add(new Model.Item { Value = "redgem", Name = "红宝石" });
            query.Add(new Model.Item { Value = "bluegem", Name = "蓝宝石" });
            query.Add(new Model.Item { Value = "purplegem", Name = "紫宝石" });
            query.Add(new Model.Item { Value = "greengem", Name = "绿宝石" });
            query.Add(new Model.Item { Value = "orangegem", Name = "橙宝石" });
            query.Add(new Model.Item { Value = "yellowgem", Name = "黄宝石" });
            // Each wall entry has an _item suffix in Value while its Name carries no such marker.
            // A lookup by the bare wall identifier, for example wall_hay, therefore finds nothing
            // in this list.
            query.Add(new Model.Item { Value = "wall_hay_item", Name = "草墙" });
            query.Add(new Model.Item { Value = "wall_wood_item", Name = "木墙" });
            query.Add(new Model.Item { Value = "wall_stone_item", Name = "石墙" });
            query.Add(new Model.Item { Value = "wall_ruins_item", Name = "铥墙" });
            query.Add(new Model.Item { Value = "eyeturret_item", Name = "可带走的眼睛炮塔" });
            // Floor entries use a turf_ prefix in Value. The prefix is part of the identifier and
            // must be matched whole; searching for woodfloor alone with an equality test would
            // miss turf_woodfloor.
            query.Add(new Model.Item { Value = "turf_woodfloor", Name = "木地板" }); 
            query.Add(new Model.Item { Value = "turf_carpetfloor", Name = "地毯地板" });
            query.Add(new Model.Item { Value = "turf_checkerfloor", Name = "棋盘地板" });
            query.Add(new Model.Item { Value = "featherfan", Name = "羽毛扇" });
            query.Add(new Model.Item { Value = "dragon_scales", Name = "蜻蜓鳞片" });
            query.Add(new Model.Item { Value = "goose_feather", Name = "鹿鸭羽毛" });
            query.Add(new Model.Item { Value = "coontail", Name = "浣熊尾巴" });
            query.Add(new Model.Item { Value = "bearger_fur", Name = "熊皮" });
            query.Add(new Model.Item { Value = "torch", Name = "火炬" });
            query.Add(new Model.Item { Value = "lantern", Name = "提灯" });
            query.Add(new Model.Item { Value = "backpack", Name = "背包" });
            query.Add(new Model.Item { Value = "piggyback", Name = "猪皮包" });
            query.Add(new Model.Item { Value = "krampus_sack", Name = "坎普斯背包" });
            query.Add(new Model.Item { Value = "umbrella", Name = "雨伞" });
            query.Add(new Model.Item { Value = "grass_umbrella", Name = "草伞" });
            query.Add(new Model.Item { Value = "heatrock", Name = "保温石" });
            query.Add(new Model.Item { Value = "cane", Name = "行走手杖" });
            query.Add(new Model.Item { Value = "icestaff", Name = "冰魔杖" });
            query.Add(new Model.Item { Value = "firestaff", Name = "火魔杖" });
            query.Add(new Model.Item { Value = "telestaff", Name = "传送魔杖" });
            query.Add(new Model.Item { Value = "orangestaff", Name = "橙色魔杖" });
            // These two hat entries sit between staff entries. Source order is therefore not a
            // strict grouping by kind, and a consumer expecting contiguous blocks would see the
            // staffs split in two.
            query.Add(new Model.Item { Value = "strawhat", Name = "草帽" });
            query.Add(new Model.Item { Value = "flowerhat", Name = "花环" });
            query.Add(new Model.Item { Value = "greenstaff", Name = "绿色魔杖" });
            query.Add(new Model.Item { Value = "yellowstaff", Name = "黄色魔杖" });
            query.Add(new Model.Item { Value = "diviningrod", Name = "探矿杖" });
            query.Add(new Model.Item { Value = "staff_tornado", Name = "龙卷风魔杖" });
            query.Add(new Model.Item { Value = "sewing_kit", Name = "缝纫工具包" });
            query.Add(new Model.Item { Value = "spear", Name = "矛" });
            query.Add(new Model.Item { Value = "boomerang", Name = "回旋镖" });
            query.Add(new Model.Item { Value = "tentaclespike", Name = "狼牙棒" });
            query.Add(new Model.Item { Value = "blowdart_pipe", Name = "吹箭" });
            query.Add(new Model.Item { Value = "blowdart_sleep", Name = "麻醉吹箭" });
            query.Add(new Model.Item { Value = "blowdart_fire", Name = "燃烧吹箭" });
            query.Add(new Model.Item { Value = "hambat", Name = "火腿短棍" });
            query.Add(new Model.Item { Value = "nightsword", Name = "暗影剑" });
            query.Add(new Model.Item { Value = "batbat", Name = "蝙蝠棒" });
            query.Add(new Model.Item { Value = "ruins_bat", Name = "远古短棒" });
            query.Add(new Model.Item { Value = "spear_wathgrithr", Name = "瓦丝格雷斯矛" });
            query.Add(new Model.Item { Value = "panflute", Name = "排箫" });
            query.Add(new Model.Item { Value = "gunpowder", Name = "火药" });
            query.Add(new Model.Item { Value = "beemine", Name = "蜜蜂地雷" });
            // The plain amulet Value is labelled as the red amulet, while its siblings spell their
            // colour in Value. A search for red in Value misses this entry even though its Name
            // contains the colour.
            query.Add(new Model.Item { Value = "amulet", Name = "红色护身符" });
            query.Add(new Model.Item { Value = "blueamulet", Name = "蓝色护身符" });
            query.Add(new Model.Item { Value = "purpleamulet", Name = "紫色护身符" });
            query.Add(new Model.Item { Value = "yellowamulet", Name = "黄色护身符" }); 
            query.Add(new Model.Item { Value = "orangeamulet", Name = "橙色护身符" });
            query.Add(new Model.Item { Value = "greenamulet", Name = "绿色护身符" }); 
            query.Add(new Model.Item { Value = "molehat", Name = "鼹鼠帽" });
            query.Add(new Model.Item { Value = "armordragonfly", Name = "蜻蜓盔甲" });
            query.Add(new Model.Item { Value = "beargervest", Name = "熊背心" });
            query.Add(new Model.Item { Value = "eyebrellahat", Name = "眼球伞" }); 
            query.Add(new Model.Item { Value = "beefalohat", Name = "牛毛帽" });
            query.Add(new Model.Item { Value = "featherhat", Name = "羽毛帽" });
            query.Add(new Model.Item { Value = "footballhat", Name = "猪皮帽" });
            query.Add(new Model.Item { Value = "tophat", Name = "高礼帽" });
            query.Add(new Model.Item { Value = "earmuffshat", Name = "兔耳罩" });
            query.Add(new Model.Item { Value = "winterhat", Name = "冬帽" });
            query.Add(new Model.Item { Value = "minerhat", Name = "矿工帽" });
            query.Add(new Model.Item { Value = "spiderhat", Name = "蜘蛛帽" });
            query.Add(new Model.Item { Value = "beehat", Name = "蜂帽" });
            query.Add(new Model.Item { Value = "walrushat", Name = "海象帽" });
            query.Add(new Model.Item { Value = "slurtlehat", Name = "蜗牛帽子" }); 
            query.Add(new Model.Item { Value = "bushhat", Name = "丛林帽" });
            query.Add(new Model.Item { Value = "ruinshat", Name = "远古王冠" }); 
            query.Add(new Model.Item { Value = "armorwood", Name = "木盔甲" });
            query.Add(new Model.Item { Value = "armorgrass", Name = "草盔甲" });
            query.Add(new Model.Item { Value = "armormarble", Name = "大理石盔甲" });
            query.Add(new Model.Item { Value = "armor_sanity", Name = "夜魔盔甲" });
            query.Add(new Model.Item { Value = "armorsnurtleshell", Name = "蜗牛龟盔甲" });
            query.Add(new Model.Item { Value = "armorruins", Name = "远古盔甲" });
            // Tool entries follow. A golden variant usually takes the golden prefix with no
            // separator, as in goldenaxe, unlike the underscore style used by identifiers such as
            // walrus_tusk.
            query.Add(new Model.Item { Value = "axe", Name = "斧子" });
            query.Add(new Model.Item { Value = "goldenaxe", Name = "黄金斧头" }); 
            query.Add(new Model.Item { Value = "lucy", Name = "露西斧子" });
            query.Add(new Model.Item { Value = "hammer", Name = "锤子" }); 
            query.Add(new Model.Item { Value = "pickaxe", Name = "镐" });
            query.Add(new Model.Item { Value = "goldenpickaxe", Name = "黄金镐" }); 
            query.Add(new Model.Item { Value = "shovel", Name = "铲子" });
            query.Add(new Model.Item { Value = "goldenshovel", Name = "黄金铲子" });
            query.Add(new Model.Item { Value = "pitchfork", Name = "草叉" });
            query.Add(new Model.Item { Value = "razor", Name = "剃刀" }); 
            query.Add(new Model.Item { Value = "bugnet", Name = "捕虫网" });
            query.Add(new Model.Item { Value = "fishingrod", Name = "鱼竿" });
            query.Add(new Model.Item { Value = "multitool_axe_pickaxe", Name = "多功能工具" });
            // From here the Values name animals, plant parts and materials rather than worn or
            // wielded gear. No category field exists on the entries, so this grouping lives only
            // in the source order.
            query.Add(new Model.Item { Value = "rabbit", Name = "兔子" });
            query.Add(new Model.Item { Value = "crow", Name = "乌鸦" });
            query.Add(new Model.Item { Value = "robin", Name = "红雀" });
            query.Add(new Model.Item { Value = "robin_winter", Name = "雪雀" });
            query.Add(new Model.Item { Value = "butterfly", Name = "蝴蝶" });
            query.Add(new Model.Item { Value = "fireflies", Name = "萤火虫" });
            query.Add(new Model.Item { Value = "bee", Name = "蜜蜂" });
            query.Add(new Model.Item { Value = "cutreeds", Name = "采下的芦苇" });
            query.Add(new Model.Item { Value = "lightbulb", Name = "荧光果" });
            query.Add(new Model.Item { Value = "petals", Name = "花瓣" });
            query.Add(new Model.Item { Value = "petals_evil", Name = "噩梦花瓣" }); 
            query.Add(new Model.Item { Value = "pinecone", Name = "松果" });
            query.Add(new Model.Item { Value = "foliage", Name = "叶子" });
            query.Add(new Model.Item { Value = "cutlichen", Name = "摘下的苔藓" });
            query.Add(new Model.Item { Value = "wormlight", Name = "虫子果" });
            query.Add(new Model.Item { Value = "lureplantbulb", Name = "食人花种子" });
            query.Add(new Model.Item { Value = "thulecite", Name = "铥矿石" });
            query.Add(new Model.Item { Value = "manrabbit_tail", Name = "兔毛" });
            query.Add(new Model.Item { Value = "honeycomb", Name = "蜂巢" });
            query.Add(new Model.Item { Value = "stinger", Name = "蜂刺" });
            query.Add(new Model.Item { Value = "walrus_tusk", Name = "海象牙" });
            query.Add(new Model.Item { Value = "feather_crow", Name = "乌鸦羽毛" });
            query.Add(new Model.Item { Value = "feather_robin", Name = "红雀羽毛" });
            query.Add(new Model.Item { Value = "feather_robin_winter", Name = "雪雀羽毛" });
            query.Add(new Model.Item { Value = "horn", Name = "牛角" });
            query.Add(new Model.Item { Value = "tentaclespots", Name = "触手皮" });
            query.Add(new Model.Item { Value = "trunk_summer", Name = "夏象鼻" });
            query.Add(new Model.Item { Value = "trunk_winter", Name = "冬象鼻" });
            query.Add(new Model.Item { Value = "slurtleslime", Name = "蜗牛龟粘液" });
            query.Add(new Model.Item { Value = "slurtle_shellpieces", Name = "蜗牛龟壳片" });
            query.Add(new Model.Item { Value = "butterflywings", Name = "蝴蝶翅膀" });
            query.Add(new Model.Item { Value = "mosquitosack", Name = "蚊子血囊" });
            query.Add(new Model.Item { Value = "slurper_pelt", Name = "啜食者皮" });
            query.Add(new Model.Item { Value = "minotaurhorn", Name = "远古守护者角" });

            // The blank line above only separates source blocks. It adds no entry, and the
            // returned list continues without a gap between the previous entry and this one.
            query.Add(new Model.Item { Value = "deerclops_eyeball", Name = "巨鹿眼球" });
            query.Add(new Model.Item { Value = "lightninggoathorn", Name = "闪电羊角" });
            query.Add(new Model.Item { Value = "glommerwings", Name = "格罗姆翅膀" });
            query.Add(new Model.Item { Value = "glommerflower", Name = "格罗姆花" });
            query.Add(new Model.Item { Value = "glommerfuel", Name = "格罗姆燃料" });
            query.Add(new Model.Item { Value = "trap", Name = "陷阱" });
            query.Add(new Model.Item { Value = "birdtrap", Name = "鸟陷阱" });
            query.Add(new Model.Item { Value = "trap_teeth", Name = "牙齿陷阱" });
            query.Add(new Model.Item { Value = "bedroll_straw", Name = "草席卷" });
            query.Add(new Model.Item { Value = "bedroll_furry", Name = "毛皮铺盖" });
            query.Add(new Model.Item { Value = "pumpkin_lantern", Name = "南瓜灯" });
            query.Add(new Model.Item { Value = "compass", Name = "指南针" });
            query.Add(new Model.Item { Value = "fertilizer", Name = "化肥" });
            // The five book entries share the book_ prefix and are added consecutively. The last
            // of them shares its line with another Add, so they are not all on separate lines.
            query.Add(new Model.Item { Value = "book_birds", Name = "召唤鸟的书" });
            query.Add(new Model.Item { Value = "book_tentacles", Name = "召唤触手的书" });
            query.Add(new Model.Item { Value = "book_gardening", Name = "催生植物的书" });
            query.Add(new Model.Item { Value = "book_sleep", Name = "催眠的书" });
            // This line holds two Add calls. The second appends the lighter entry right after the
            // last book, so counting entries by lines gives one too few here.
            query.Add(new Model.Item { Value = "book_brimstone", Name = "召唤闪电的书" }); query.Add(new Model.Item { Value = "lighter", Name = "薇洛的打火机" });

            // Food, ingredient and cooked-dish entries start here. As elsewhere, each entry's
            // position in the returned list equals its position among these calls, counting both
            // calls on any shared line.
            query.Add(new Model.Item { Value = "monstermeat_dried", Name = "肉干" });
            query.Add(new Model.Item { Value = "plantmeat", Name = "食人花肉" });
            query.Add(new Model.Item { Value = "honey", Name = "蜂蜜" });
            query.Add(new Model.Item { Value = "butter", Name = "黄油" });
            query.Add(new Model.Item { Value = "butterflymuffin", Name = "奶油松饼" });
            query.Add(new Model.Item { Value = "frogglebunwich", Name = "青蛙圆面包三明" });
            query.Add(new Model.Item { Value = "bird_egg", Name = "鸡蛋" });
            query.Add(new Model.Item { Value = "rottenegg", Name = "烂鸡蛋" });
            query.Add(new Model.Item { Value = "tallbirdegg", Name = "高鸟蛋" });
            query.Add(new Model.Item { Value = "fish", Name = "鱼" });
            query.Add(new Model.Item { Value = "eel", Name = "鳗鱼" });
            query.Add(new Model.Item { Value = "froglegs", Name = "蛙腿" });
            query.Add(new Model.Item { Value = "batwing", Name = "蝙蝠翅膀" });
            query.Add(new Model.Item { Value = "mandrake", Name = "曼德拉草" });
            query.Add(new Model.Item { Value = "honeyham", Name = "蜜汁火腿" });
            query.Add(new Model.Item { Value = "dragonpie", Name = "龙馅饼" });
            query.Add(new Model.Item { Value = "taffy", Name = "太妃糖" });
            query.Add(new Model.Item { Value = "pumpkincookie", Name = "南瓜饼" });
            query.Add(new Model.Item { Value = "kabobs", Name = "肉串" });
            query.Add(new Model.Item { Value = "powcake", Name = "芝士蛋糕" });
            query.Add(new Model.Item { Value = "mandrakesoup", Name = "曼德拉草汤" });
            query.Add(new Model.Item { Value = "baconeggs", Name = "鸡蛋火腿" });
            query.Add(new Model.Item { Value = "bonestew", Name = "肉汤" });
            query.Add(new Model.Item { Value = "perogies", Name = "半圆小酥饼" });
            // Dish entries keep no marker that sets them apart from raw ingredients. wetgoop and
            // honey look the same to code that only has Value and Name.
            query.Add(new Model.Item { Value = "wetgoop", Name = "湿腻焦糊" });
            query.Add(new Model.Item { Value = "ratatouille", Name = "蹩脚的炖菜" });
            query.Add(new Model.Item { Value = "fruitmedley", Name = "水果拼盘" });
            query.Add(new Model.Item { Value = "fishtacos", Name = "玉米饼包炸鱼" });
            query.Add(new Model.Item { Value = "waffles", Name = "华夫饼" });
            query.Add(new Model.Item { Value = "turkeydinner", Name = "火鸡正餐" });
            query.Add(new Model.Item { Value = "fishsticks", Name = "鱼肉条" });
            query.Add(new Model.Item { Value = "stuffedeggplant", Name = "香酥茄盒" });
            query.Add(new Model.Item { Value = "honeynuggets", Name = "甜蜜金砖" });
            query.Add(new Model.Item { Value = "meatballs", Name = "肉丸" });
            query.Add(new Model.Item { Value = "jammypreserves", Name = "果酱蜜饯" });
            query.Add(new Model.Item { Value = "monsterlasagna", Name = "怪物千层饼" });
            query.Add(new Model.Item { Value = "unagi", Name = "鳗鱼料理" });
            // Two Add calls again share one line. They append the bandage entry and then the
            // healing-salve entry, in that order, between unagi and spoiled_food.
            query.Add(new Model.Item { Value = "bandage", Name = "蜂蜜绷带" }); query.Add(new Model.Item { Value = "healingsalve", Name = "治疗药膏" });
            query.Add(new Model.Item { Value = "spoiled_food", Name = "腐烂食物" });
            query.Add(new Model.Item { Value = "flowersalad", Name = "花沙拉" });
            query.Add(new Model.Item { Value = "icecream", Name = "冰激淋" });
            query.Add(new Model.Item { Value = "watermelonicle", Name = "西瓜冰" });
            query.Add(new Model.Item { Value = "trailmix", Name = "干果" });
            query.Add(new Model.Item { Value = "hotchili", Name = "咖喱" });
            query.Add(new Model.Item { Value = "guacamole", Name = "鳄梨酱" }); 
            query.Add(new Model.Item { Value = "goatmilk", Name = "羊奶" });
            // dug_berrybush2 is a separate identifier from the dug_berrybush entry added earlier.
            // Its Name differs only by the trailing 2, so a prefix match on either field would hit
            // both entries.
            query.Add(new Model.Item { Value = "dug_berrybush2", Name = "可种的果树丛2" });
            query.Add(new Model.Item { Value = "dug_marsh_bush", Name = "可种的尖刺灌木" });
            // This is the last Add, so its entry is always the final element of the returned list.
            query.Add(new Model.Item { Value = "cactus_flower", Name = "仙人掌花" });

            // Hands the caller its own list and keeps no reference to it. Repeated calls therefore
            // build every Model.Item again rather than returning a cached object.
            return query;
        }
    }
}
