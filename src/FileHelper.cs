/*
 * Writes text to a file as UTF-8 after creating any missing parent directory, either replacing the
 * file or appending the content plus a newline. Argument checks throw before anything touches the
 * disk. I/O and permission failures are rewrapped as InvalidOperationException with the original
 * kept as the inner exception.
 */
using System.IO;
using System.Text;

namespace Oblalix.Net.Core;

public static class FileHelper
{
    /// <summary>
    /// 写入内容到文本文件，如果目录不存在则创建，文件不存在则创建。
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="content">写入内容</param>
    /// <param name="isCover">是否覆盖</param>
    public static void WriteToFile(string filePath, string content, bool isCover = true)
    {
        // 检查文件路径是否为空或无效
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentException("文件路径不能为空或仅包含空白字符。", nameof(filePath));
        }

        // 检查内容是否为空
        if (content == null)
        {
            throw new ArgumentNullException(nameof(content), "内容不能为空。");
        }

        try
        {
            // 获取文件夹路径
            FileInfo file = new FileInfo(filePath);
            // DirectoryName is null for a path at a root, and in that case no directory is
            // created.
            string? directoryPath = file.DirectoryName;

            // 如果目录不存在，则创建目录
            if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            if (isCover)
            {
                // 将内容写入文件
                File.WriteAllText(filePath, content, Encoding.UTF8);
            }
            else
            {
                // 将内容追加到文本文件中
                File.AppendAllText(filePath, $"{content}{Environment.NewLine}", Encoding.UTF8);
            }
        }
        catch (IOException ioEx)
        {
            // Only these two exception types are wrapped; any other exception passes through
            // unchanged.
            throw new InvalidOperationException($"写入文件时发生 I/O 错误。", ioEx);
        }
        catch (UnauthorizedAccessException uaEx)
        {
            throw new InvalidOperationException($"没有足够的权限写入文件。", uaEx);
        }
    }
}
