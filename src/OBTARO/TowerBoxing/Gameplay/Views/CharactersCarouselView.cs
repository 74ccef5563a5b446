/*
 * Builds a horizontal strip of pages from the shop item list, one per item, under a pivot that
 * slides to show one page at a time. Character items get a character view and other items get a
 * sprite named by the item ID. Init must run first and leaves everything hidden; Show reveals the
 * pages, respaces them if the screen width changed and refreshes skins, while ChangeSkin slides to
 * the page of a given item.
 */
using System.Collections.Generic;
using OBTARO.TowerBoxing.Data.GameData;
using UnityEngine;
using Tortavel.ToolKit;

namespace OBTARO.TowerBoxing.Gameplay.Views
{

    public class CharactersCarouselView : BaseView
    {
        [SerializeField]
        private CharacterView _characterViewPrefab;

        [SerializeField]
        private tk2dSprite _comingSoonPrefab;

        [SerializeField]
        private tk2dSprite _coinsBagPrefab;


        private tk2dBaseSprite _comingSoonSprite;
        private tk2dBaseSprite _coinsBagSprite;
        /// <summary>
        /// Character views and plain sprites are kept in separate lists, but their page positions
        /// follow one shared shop item index.
        /// </summary>
        private List<CharacterView> _characters;
        private List<tk2dBaseSprite> _sprites;
        private float _space;
        private Transform _pivot;
        private int _currentPage;

        public void Init()
        {
            _characters = new List<CharacterView>();
            _sprites = new List<tk2dBaseSprite>();
            // For a screen width of 300 this gives (100 + 1) * 0.1 = 10.1 units between pages.
            _space = (AdjustCamera.instance.ScreenWidth / 3 + 1) * GameplaySettings.PixelScale;

            _pivot = new GameObject("Pivot").transform;
            _pivot.transform.parent = transform;
            _pivot.gameObject.layer = gameObject.layer;
            _pivot.transform.localPosition = Vector3.zero;

            int i = 0;

            foreach (var item in GameDataManager.Instance.ShopItems)
            {
                if (item.Character)
                {
                    CharacterView characterView = Instantiate(_characterViewPrefab) as CharacterView;
                    characterView.transform.parent = _pivot;
                    characterView.transform.localPosition = new Vector3(i * _space, 0f, 0f);
                    characterView.Init(0, item.ID);

                    _characters.Add(characterView);
                }
                else
                {
                    tk2dBaseSprite comingSoonSky = Instantiate(_comingSoonPrefab) as tk2dBaseSprite;
                    comingSoonSky.transform.parent = _pivot;
                    comingSoonSky.transform.localPosition = new Vector3(i * _space, 0f, 0f);

                    comingSoonSky.SetSprite(item.ID);

                    _sprites.Add(comingSoonSky);
                }
                i++;
            }

            Reset();
        }

        public void Show()
        {
            foreach (var item in _characters)
            {
                item.Show();
            }

            foreach (var item in _sprites)
            {
                item.renderer.enabled = true;
            }

            UpdateSpaceBetweenPages();
            UpdateCharacters();
        }

        public void Hide()
        {
            foreach (var item in _characters)
            {
                item.Hide();
            }

            foreach (var item in _sprites)
            {
                item.renderer.enabled = false;
            }
        }

        public void Reset()
        {
            Hide();
        }

        public void ChangeSkin(string id)
        {
            UpdateCharacters();
            NavigateToPage(GetPageForItem(id), false);
        }

        private void NavigateToPage(int page, bool instant)
        {
            Vector3 position = _pivot.localPosition;
            // Moving the pivot left by whole page widths brings that page to the origin; page 2
            // with spacing 10 puts the pivot at x = -20.
            position.x = page * -_space;

            // Stops any running slide first so two tweens never drive the pivot at once.
            iTween.Stop(_pivot.gameObject);
            iTween.MoveTo(_pivot.gameObject, iTween.Hash("position", position, "time", instant ? 0.01f : 0.75f, "islocal", true));

            _currentPage = page;
        }

        private int GetPageForItem(string id)
        {
            for (int i = 0; i < GameDataManager.Instance.ShopItems.Count; i++)
            {
                if (GameDataManager.Instance.ShopItems[i].ID.Equals(id))
                {
                    // The index in the shop list matches the page slot Init assigned; an unknown
                    // ID falls back to page 0.
                    return i;
                }
            }

            return 0;
        }

        private void UpdateCharacters()
        {
            // Assumes character views line up one-to-one, in order, with the character list;
            // _characters needs at least as many entries.
            for (int i = 0; i < GameDataManager.Instance.Characters.Count; i++)
            {
                _characters[i].ChangeSkin(GameDataManager.Instance.Characters[i].ID);
            }
        }

        private void UpdateSpaceBetweenPages()
        {
            float space = (AdjustCamera.instance.ScreenWidth / 3 + 1) * GameplaySettings.PixelScale;

            if (_space != space)
            {
                int i = 0;

                // Children are visited in sibling order, matching the slots Init set up, so pages
                // keep their order.
                foreach (Transform page in _pivot.transform)
                {
                    page.transform.localPosition = new Vector3(i * space, 0f, 0f);
                    i++;
                }

                _space = space;
                // Snaps instantly to the current page because its old offset used the previous
                // spacing.
                NavigateToPage(_currentPage, true);
            }
        }
    }
}
