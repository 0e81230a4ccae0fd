/*
 * Builds the list of loading-screen background images from server image URLs and caches each image
 * as a file in a LoadingImage folder under the persistent data path. Create runs as a coroutine:
 * it drops entries without a URL, makes one element per remaining entry, downloads only the files
 * not yet on disk, then deletes every other file that was in the folder beforehand.
 * GetRandomLoadingImage later picks among those elements and drops any whose file has gone
 * missing, and Dispose empties the list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;


public class LoadingImageData
{
    /// <summary>
    /// 要素
    /// </summary>
    private List<LoadingImageElement> m_elements = new List<LoadingImageElement>();

    /// <summary>
    /// 作成
    /// </summary>
    public IEnumerator Create(ImageUrlData[] image_urls)
    {
        if (image_urls == null || image_urls.Length < 1)
        {
            yield break;
        }

        // 最低限がなければダウンロードしない
        ImageUrlData[] datas = Array.FindAll(image_urls, (ImageUrlData image_url) =>
        {
            return !string.IsNullOrEmpty(image_url.ImgUrl);
        });

        // 保存するディレクトリのパスを作成
        string save_directory = string.Format("{0}/{1}", Application.persistentDataPath, "LoadingImage");

        // ディレクトリがなかったら作る
        if (!Directory.Exists(save_directory))
        {
            Directory.CreateDirectory(save_directory);
        }

        // 要素のコレクションを作る
        m_elements = new List<LoadingImageElement>(datas.Length);

        // Walking datas backwards stores the entries in reverse, so m_elements[k] pairs with
        // datas[Length-1-k]; with 3 entries, m_elements[0] is datas[2].
        for (int i = datas.Length - 1; i >= 0; i--)
        {
            ImageUrlData image_url_data = datas[i];
            LoadingImageElement element = new LoadingImageElement();

            // 要素を作る
            element.sprite_name = "LoadingBackground"; // スプライト名
            element.main_progress_y = image_url_data.mainProgressY;  // プログレスバーのY
            element.sub_progress_y = image_url_data.subProgressY;  // プログレスバーのY
            // Only the file name of the URL is kept, so two URLs ending in the same name share one
            // cached file.
            element.file_path = string.Format("{0}/{1}", save_directory, Path.GetFileName(image_url_data.ImgUrl)); // ローカルのファイルパス

            m_elements.Add(element); // 要素を追加
        }

        // 古いキャッシュを削除できるファイル名リストを取得
        List<string> delete_files = new List<string>(Directory.GetFiles(save_directory));

        // The folder listing is taken before any download, so files saved in this loop are never
        // in delete_files. Existing files that are still wanted are removed from that list below.
        for (int i = m_elements.Count - 1; i >= 0; i--)
        {
            // キャッシュファイルがあるか
            ImageUrlData image_url_data = datas[datas.Length - 1 - i];

            // datas[datas.Length - 1 - i] undoes the reversed order above and gives the entry
            // whose file path is m_elements[i].
            if (!File.Exists(m_elements[i].file_path))
            {
                // 保存済みファイルがないので、保存
                using (WWW www = new WWW(image_url_data.ImgUrl))
                {
                    // 画像の取得が完了するまで、待つ
                    yield return www;

                    // A failed download is not saved, so the next start fetches it again.
                    if (string.IsNullOrEmpty(www.error))
                    {
                        File.WriteAllBytes(m_elements[i].file_path, www.bytes); // 取得したデータをファイル保存
                    }
                }
            }
            else
            {
                // 保存に必要だったファイルなので、削除リストから削除
                int index = delete_files.FindIndex((string file_path) =>
                {
                    return Path.GetFileName(file_path) == Path.GetFileName(m_elements[i].file_path);
                });

                if (index >= 0)
                {
                    delete_files.RemoveAt(index);
                }
            }
        }

        // 使わないファイルを削除
        for (int i = delete_files.Count - 1; i >= 0; i--)
        {
            // Whatever remains was in the folder before and matches no current element.
            File.Delete(delete_files[i]);
        }
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public void Dispose()
    {
        for (int i = m_elements.Count - 1; i >= 0; i--)
        {
            m_elements[i] = null;
        }

        m_elements.Clear();
    }

    /// <summary>
    /// ランダムでローディング画像を取得
    /// </summary>
    public LoadingImageElement GetRandomLoadingImage()
    {
        LoadingImageElement image_element = null;

        // At most the starting Count picks are tried. Each failed pick removes one entry while i
        // drops by one, so Count stays at least i+1 and the modulo never divides by zero. An empty
        // list returns null at once.
        for (int i = m_elements.Count - 1; i >= 0 && image_element == null; i--)
        {
            // Range with int arguments excludes int.MaxValue. The modulo maps the draw onto a
            // valid index; for example, a draw of 17 with 5 entries gives index 2.
            int index = UnityEngine.Random.Range(0, int.MaxValue) % m_elements.Count;

            if (m_elements[index].ExistsFile())
            {
                image_element = m_elements[index];
            }
            else
            {
                // ファイルがなかったら、削除して次のファイルを探す
                m_elements.RemoveAt(index);
            }
        }

        // 最終的に見つからなかったのでnullを返す
        return image_element;
    }
}
