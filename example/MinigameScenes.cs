public static partial class Scenes
{
    static void Packing() { }
    static void Names() { }
    static void Shopping() { }
}
