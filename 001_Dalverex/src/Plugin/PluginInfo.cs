/*
 * Finds a public, concrete class that implements IPlugin in a DLL, then creates instances of it.
 * LoadPlugin is the only way to get a PluginInfo, because the constructor is private. It records
 * the DLL path and the type's full name. CreateInstance loads the assembly from that path and
 * creates the type.
 */
using System;
using System.Reflection;

namespace Dalverex.Plugin
{
    public class PluginInfo
    {
        /// <summary>
        /// InvokerがロードするAssemblyのファイルパスを取得。
        /// </summary>
        public string Location { get; private set; }

        /// <summary>
        /// InvokerがロードするAssemblyの中に見つけたIPlugin実装クラス。
        /// </summary>
        public string ClassName { get; private set; }

        private PluginInfo(string path, string classname)
        {
            Location = path;
            ClassName = classname;
        }

        public IPlugin CreateInstance()
        {
            try
            {
                var assembly = Assembly.LoadFrom(Location);

                return (IPlugin)assembly.CreateInstance(ClassName);
            }
            catch
            {
                // Any failure, such as a missing file or a type with no public parameterless
                // constructor, gives null instead of an exception, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// 指定されたファイルからプラグインを読み込み、処理を呼び出す準備を行います。
        /// </summary>
        /// <param name="path">プラグイン実装が含まれるアセンブリのDLLファイルのパス。</param>
        /// <exception cref="System.Exception">指定されたDLLに実装が見つからない場合など。</exception>
        public static PluginInfo LoadPlugin(string path)
        {
            String interfaceName = typeof(IPlugin).FullName;

            Assembly InvokerAssembly = Assembly.LoadFrom(path);

            foreach (var t in InvokerAssembly.GetTypes())
            {
                // Only the first match in GetTypes order is kept. Other plugin classes in the same
                // DLL are ignored.
                if (t.IsClass && t.IsPublic && !t.IsAbstract && t.GetInterface(interfaceName) != null)
                {
                    return new PluginInfo(path, t.FullName);
                }
            }

            throw new System.Exception("指定されたプラグインの中に対応するクラスが見つかりませんでした。");
        }
    }
}
