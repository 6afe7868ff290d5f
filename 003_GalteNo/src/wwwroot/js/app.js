// Called by SectionTables and TableItems after a swipe changed the section/category: scrolls the header tab with
// that index into view. It must never throw (the callers are async void).
window.init = (index) => {
    const header = document.querySelector('.item-category-nav__container');
    if (!header) {
        return;
    }
    let tabs = header.querySelectorAll('.nav-item');
    if (tabs.length === 0) {
        tabs = header.querySelectorAll('.nav-link');
    }
    const tab = tabs[index];
    if (tab) {
        tab.scrollIntoView({ inline: 'center', block: 'nearest' });
    }
};
