namespace TalviVel.Shared.Constants
{
    public enum EncryptionType
    {
        UNDEFINED,
        NONE,
        AES,
        AES256,
        BLOWFISH128,
        BLOWFISH56,
        DES,
        QWIK,
        TRIPLE_DES,
        VCRYPT1
    }
}
