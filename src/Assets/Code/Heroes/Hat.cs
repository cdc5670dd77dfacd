// Headgear: a Garment worn in the hero's hat slot (hero.hat), listed in the menu's Headgear category.
[System.Serializable]
public class Hat : Garment {
}
