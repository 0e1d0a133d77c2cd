/*
 * Contract for an asynchronous share of a title, message and file path.
 */
using System.Threading.Tasks;

namespace LifeHacks
{
    public interface IShare
    {
        Task Show(string title, string message, string filePath);
    }
}
