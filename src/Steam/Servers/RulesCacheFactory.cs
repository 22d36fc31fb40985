/*
 * Creates a memory rules cache whose entries last two minutes, and falls back to the no-op cache
 * if building it throws.
 */
using System;

namespace Launcher.Steam.Servers
{
    public class RulesCacheFactory
    {
        public IRulesCache Create()
        {
            try
            {
                return new MemoryRulesCache(TimeSpan.FromMinutes(2));
            } catch (Exception)
            {
                return new NullRulesCache();
            }
        }
    }
}
