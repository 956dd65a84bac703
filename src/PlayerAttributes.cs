/// <summary>
/// Two 32-bit masks over complementary halves: Alien covers the high 16 bits, Predator the low 16.
/// </summary>
public enum PlayerAttributes : uint
{
    Alien = 0xFFFF0000u,
    Predator = 0x0000FFFFu
}
