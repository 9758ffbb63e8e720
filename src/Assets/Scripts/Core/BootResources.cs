/// <summary>Boot's start-up of the resource unpacking: the resources ship unpacked with the game, so there is nothing to unpack.</summary>
public partial class Boot
{
    void InitZipHandler()
    {
    }
}
