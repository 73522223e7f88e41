/*
 * Pairs string encryption with decryption, each taking a subPurpose argument.
 */
namespace ValvoVex.Variables.Contract;

public interface ICryptService
{
    string Encrypt(string plaintextPW, string subPurpose);
    string Decrypt(string encryptedString, string subPurpose);
}
