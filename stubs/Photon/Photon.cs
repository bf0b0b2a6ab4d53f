// Stand-in for the two types of the Photon networking package that src/AutoEnums.cs names. Nothing
// calls their members, so they are empty; they are compiled into the game's assembly.
public class PhotonStream
{
}

public class PhotonMessageInfo
{
}
