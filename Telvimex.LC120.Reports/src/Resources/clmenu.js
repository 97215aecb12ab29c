// Navigation of the experiment report: marks the chosen page in the menu, opens and closes the
// sub menus of the modules with several pages.

function selectItem(itemId, listId) {
    var list = document.getElementById(listId);
    if (list == null) {
        return;
    }
    var links = list.getElementsByTagName("a");
    for (var i = 0; i < links.length; i++) {
        links[i].className = links[i].id == itemId ? "selected" : "";
    }
}

function openItem(itemId, listId) {
    var item = document.getElementById(itemId);
    if (item == null) {
        return;
    }
    selectItem(itemId, listId);
    window.frames[item.target].location.href = item.href;
}

function toggleMenu(menuId) {
    var menu = document.getElementById(menuId);
    if (menu == null) {
        return;
    }
    var open = menu.style.display == "block";
    menu.style.display = open ? "none" : "block";
    var icon = menu.parentNode.previousSibling;
    while (icon != null && icon.nodeType != 1) {
        icon = icon.previousSibling;
    }
    if (icon != null) {
        var images = icon.getElementsByTagName("img");
        for (var i = 0; i < images.length; i++) {
            images[i].src = open ? "report_resources/images/expand_icon.png" : "report_resources/images/collapse_icon.png";
        }
    }
}
