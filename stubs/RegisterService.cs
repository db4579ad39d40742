// Stand-in for the client of the vendor's registration web service, which can't be had here.
// It keeps its accounts and codes in memory for as long as the process runs, and "sends" a
// code by writing it to standard output.
using System;
using System.Collections.Generic;

namespace Melrenia.IEOpt.Login.Melrenia.RegistService
{
    public class RegisterService : IDisposable
    {
        static readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        static readonly Random random = new Random();

        public string Validatetxt(string account)
        {
            lock (accounts)
            {
                return accounts.ContainsKey(account) ? "该账号已被注册！" : "true";
            }
        }

        public bool GetMobileServiceVerificationCode(string phone)
        {
            return SendCode(phone);
        }

        public bool GetEmailServiceVerificationCode(string email)
        {
            return SendCode(email);
        }

        public string SaveMobileRegister(string account, string pwd, string code, string guid)
        {
            lock (accounts)
            {
                string sent;
                if (!codes.TryGetValue(account, out sent) || sent != code)
                {
                    return "验证码错误！";
                }
                accounts[account] = pwd;
                codes.Remove(account);
                return "true";
            }
        }

        public void Dispose()
        {
        }

        static bool SendCode(string account)
        {
            lock (accounts)
            {
                string code = random.Next(100000, 1000000).ToString();
                codes[account] = code;
                Console.WriteLine("verification code for " + account + ": " + code);
                return true;
            }
        }
    }
}
